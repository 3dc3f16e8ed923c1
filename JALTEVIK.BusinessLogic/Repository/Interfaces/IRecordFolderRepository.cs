using System.Collections.Generic;
using JALTEVIK.BusinessLogic.Archive.Interfaces;

namespace JALTEVIK.BusinessLogic.Repository.Interfaces
{
    public interface IRecordFolderRepository
    {
        IEnumerable<IRecordFolder> GetAll();
        void Add(IRecordFolder folder);
        void Update(IRecordFolder folder);
        void Delete(IRecordFolder folder);

        /// <summary>
        /// Папка записи по умолчанию, null если её нет
        /// </summary>
        IRecordFolder GetDefault();

        /// <summary>
        /// Делает папку папкой записи по умолчанию (вместо прежней)
        /// </summary>
        void SetDefault(IRecordFolder folder);
    }
}
