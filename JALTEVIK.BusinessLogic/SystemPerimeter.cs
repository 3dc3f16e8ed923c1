// Placeholder (core issue): the integration issue gives these members their behaviour.
using System;
using System.Collections.Generic;
using JALTEVIK.Entities.DeviceOriented;
namespace JALTEVIK.BusinessLogic
{
    public class SystemPerimeter : ISystemPerimeter
    {
        public IEnumerable<IDevice> DeviceCollection { get { throw new NotImplementedException(); } }
        public IEnumerable<IDevice> RemovedDeviceCollection { get { throw new NotImplementedException(); } }
        public IDevice GetDevice(Guid deviceGuid, bool deleting) { throw new NotImplementedException(); }
        public IChannel GetChannel(Guid deviceGuid, int channelNumber, bool deleting) { throw new NotImplementedException(); }
        public void Load() { throw new NotImplementedException(); }
    }
}
