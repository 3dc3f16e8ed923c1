/*
 * Describes a device, its channels and their streams as a two-way graph: a device lists its
 * channels, a channel lists its streams and points back through CoupledDevice, and a stream points
 * back to its channel. PTZ preset and tour commands are issued on the channel.
 */
using System;
using System.Collections.Generic;
using API;

namespace JALTEVIK.Entities.DeviceOriented
{
    /// <summary>
    /// Устройство (камера или регистратор)
    /// </summary>
    public interface IDevice
    {
        int Id { get; }
        /// <summary>
        /// Integration requests identify a device by this Guid rather than by Id.
        /// </summary>
        Guid DeviceGuid { get; }
        string Name { get; set; }
        string IP { get; set; }
        int Port { get; set; }
        string Login { get; set; }
        string Password { get; set; }
        Vendor Vendor { get; }
        DeviceStatuses Status { get; }
        IEnumerable<IChannel> Channels { get; }
    }

    /// <summary>
    /// Канал устройства
    /// </summary>
    public interface IChannel
    {
        /// <summary>
        /// Repository and archive lookups in ArchiveImp and StreamingImp use Id as the key, while
        /// clients address a channel by ChannelNumber.
        /// </summary>
        int Id { get; }
        string Name { get; set; }
        int ChannelNumber { get; }
        ChannelStatuses Status { get; }
        bool PtzEnabled { get; }
        int MaxPresetIndex { get; }
        int MaxTourIndex { get; }
        IEnumerable<IStream> Streams { get; }
        IDevice CoupledDevice { get; }
        void PtzGoToPreset(int preset);
        void PtzStartTour(int tour);
        void PtzStopTour();
    }

    /// <summary>
    /// Поток канала
    /// </summary>
    public interface IStream
    {
        int Id { get; }
        StreamTypes StreamType { get; }
        IChannel Channel { get; }
    }
}
