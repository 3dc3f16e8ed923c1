using System.Collections.Generic;
using JALTEVIK.BusinessLogic.Repository.Interfaces;

namespace JALTEVIK.BusinessLogic.Repository
{
    public class SurveillanceGrid : ISurveillanceGrid
    {
        public SurveillanceGrid()
        {
            Cells = new List<ISurveillanceCell>();
        }

        public long Id { get; set; }
        public string Name { get; set; }
        public IGridScheme GridScheme { get; set; }
        public IList<ISurveillanceCell> Cells { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
