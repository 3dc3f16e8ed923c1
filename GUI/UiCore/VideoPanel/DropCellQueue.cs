using System.Collections.Generic;
using System.Linq;

namespace GUI.UiCore.VideoPanel
{
    /// <summary>
    /// Ячейки (с 0) для перетащенных записей по порядку записей, когда ячейка не указана
    /// </summary>
    public static class DropCellQueue
    {
        /// <param name="hasChannel">занятость ячеек по порядку</param>
        /// <param name="nodesCount">число записей</param>
        public static List<int> GetCells(IList<bool> hasChannel, int nodesCount)
        {
            //Иначе получаем все незанятые ячейки
            List<int> busyCells = new List<int>();
            {
                int i = 0;
                foreach (bool busy in hasChannel)
                {
                    if (busy)
                    {
                        busyCells.Add(i);
                    }
                    i++;
                }
            }
            // Cells without a channel, in ascending order.
            var free =
                Enumerable.Range(0, hasChannel.Count).Except(busyCells).ToList();
            // Extra nodes wrap over all cells from 0, occupied or not. Example: cells 1 and 3
            // busy, five nodes: free becomes [0,2,0,1,2].
            if (nodesCount > free.Count)
            {
                //добираем в массив с которым работаем
                int freeCount = free.Count;
                for (int i = 0; i < nodesCount - freeCount; i++)
                {
                    free.Add(i % hasChannel.Count);
                }
            }
            return free.Take(nodesCount).ToList();
        }
    }
}
