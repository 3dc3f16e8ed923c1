using System;
using System.Collections.Generic;
using System.ServiceModel;
using JALTEVIK.IntegrationInterface.XmlSchemas;

namespace JALTEVIK.Integration
{
    /// <summary>
    /// Класс коллекции контрактов.
    /// </summary>
    public class ServiceHolder
    {
        #region Поля

        /// <summary>
        /// Entries are kept in registration order, and duplicates are neither detected nor
        /// rejected.
        /// </summary>
        private readonly List<Item> _collection = new List<Item>();

        #endregion

        #region Static Field

        /// <summary>
        /// ServiceHolder единственного экземпляра который можно использовать везде.
        /// </summary>
        public static readonly ServiceHolder Instance = new ServiceHolder();

        #endregion

        #region .ctor

        /// <summary>
        /// Создает новый экземпляр <see cref="ServiceHolder"/>.
        /// </summary>
        private ServiceHolder()
        {
        }

        #endregion

        #region Public Method

        /// <summary>
        ///  Регистрация контракта.
        /// </summary>
        /// <param name="service"> Класс реализующий контракт.</param>
        /// <param name="contract">Интефейс контаркта.</param>
        public void Add(Type service, Type contract, string name, TransferMode transferMode = TransferMode.Buffered)
        {
            // Validation runs before insertion, so an entry with a null or non-interface contract
            // is never stored.
            Validate(service, contract);

            _collection.Add(new Item(service, contract, name, transferMode));
        }

        /// <summary>
        ///  Регистрация контракта.
        /// </summary>
        /// <param name="serviceTypeName"> Класс реализующий контракт.</param>
        /// <param name="contract">Интефейс контаркта.</param>
        public void Add(string serviceTypeName, Type contract, string name, TransferMode transferMode = TransferMode.Buffered)
        {
            // Type.GetType with a plain name searches only the calling assembly and mscorlib. A
            // type in another assembly needs an assembly-qualified name, otherwise the result is
            // null.
            Type type = Type.GetType(serviceTypeName);

            if (type == null)
            {
                // A name that cannot be resolved fails registration immediately, instead of
                // passing null on to Validate.
                throw new ApplicationException(string.Format(Resource.WCFRegisterTypeLoadingFailedFormat, serviceTypeName));
            }

            Add(type, contract, name, transferMode);
        }

        #endregion

        #region Filed IEnumerable

        /// <summary>
        /// Возвращает перечислитель, осуществляющий перебор элементов коллекции.
        /// </summary>
        /// <returns>IEnumerator.</returns>
        public IEnumerator<Item> GetEnumerator()
        {
            // Registered items are exposed only through this method. Because it is a public
            // GetEnumerator, a foreach over the holder compiles even though no IEnumerable
            // interface is declared.
            return _collection.GetEnumerator();
        }

        #endregion

        #region Item

        /// <summary>
        /// Элемент коллекции котрактов.
        /// </summary>
        public class Item
        {
            /// <summary>
            /// ServiceType implements ContractType.
            /// </summary>
            public readonly Type ServiceType;

            /// <summary>
            /// ContractType;
            /// </summary>
            public readonly Type ContractType;

            /// <summary>
            /// Имя сервиса.
            /// </summary>
            public readonly string ServiceName;

            /// <summary>
            /// Создает новый экземпляр <see cref="ServiceHolder.Item"/> class.
            /// </summary>
            /// <param name="serviceType">Тип службы.</param>
            /// <param name="contractType">Тип контаркта.</param>
            /// <param name="serviceName">Имя сервиса.</param>
            public Item(Type serviceType, Type contractType, string serviceName, TransferMode dataTransferMode)
            {
                ServiceType = serviceType;
                ContractType = contractType;
                ServiceName = serviceName;
                DataTransferMode = dataTransferMode;
            }

            /// <summary>
            /// Тип данных.
            /// </summary>
            public readonly TransferMode DataTransferMode;
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Проверка входных данных.
        /// </summary>
        /// <param name="service">Класс реализующий контракт.</param>
        /// <param name="contract">Контракт.</param>
        private static void Validate(Type service, Type contract)
        {
            // A null service or contract is reported with the generic parameters-missing message,
            // not with ArgumentNullException.
            if (service == null || contract == null)
            {
                throw new ArgumentException(Resource.WCFParamsNotExist);
            }

            // The contract must be an interface. Only the contract is checked here; whether the
            // service implements the contract is not verified.
            if (!contract.IsInterface)
            {
                throw new ArgumentException(string.Format(Resource.ContractNotInterfaceFormat, contract.FullName));
            }
        }
        #endregion
    }
}
