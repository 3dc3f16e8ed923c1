/*
 * Runs PTZ commands from integration clients on one device channel: going to a preset, starting a
 * tour and stopping a tour. Each command first resolves the channel through the base class and
 * rejects channels without PTZ. Errors from that step reach the caller unchanged, while a failure
 * of the command itself is logged and raised as PtzCommandErrorException. A tour with a timeout is
 * tracked in the shared PtzHolder, so that a later stop request can cancel its timer.
 */
using System;
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.IntegrationInterface.Exceptions;
using JALTEVIK.IntegrationInterface.XmlSchemas;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;
using JALTEVIK.IntegrationSupport.Holders;
using JALTEVIK.Utils.Timers;

namespace JALTEVIK.IntegrationSupport.Implementation
{
    public class PtzImp : ImplementationBase
    {
        private readonly PtzHolder _ptzHolder = PtzHolder.Instance;

        public PtzPresetOut SetPreset(PtzPresetIn documentIn, PtzPresetOut documentOut)
        {
            // This call is outside the try block, so perimeter exceptions are not turned into
            // PtzCommandErrorException.
            IChannel channel = GetChannel(documentIn.DeviceGuid, documentIn.ChannelNumber);

            if (!channel.PtzEnabled)
            {
                throw new PtzNotSupportException();
            }

            try
            {
                channel.PtzGoToPreset(documentIn.Number);
            }
            catch (Exception ex)
            {
                _loggerHelper.WriteLog(documentIn.Header.Session, ex.Message);
                throw new PtzCommandErrorException();
            }

            return documentOut;
        }

        public PtzTemplateBypassStartOut TemplateBypassStart(PtzTemplateBypassStartIn documentIn, PtzTemplateBypassStartOut documentOut)
        {
            IChannel channel = GetChannel(documentIn.DeviceGuid, documentIn.ChannelNumber);
            if (!channel.PtzEnabled)
            {
                throw new PtzNotSupportException();
            }

            try
            {
                channel.PtzStartTour(documentIn.Number);
                // With a timeout of zero or less, the tour is started and stopped at once and
                // nothing is registered.
                if (documentIn.TimeOut <= 0)
                {
                    channel.PtzStopTour();
                }
                else if (documentIn.TimeOut > 0)
                {
                    var ptzInfo = new PtzInfo
                    {
                        Device = documentIn.DeviceGuid,
                        ChannelNumber = documentIn.ChannelNumber,
                        Number = documentIn.Number
                    };
                    // When TimeOut elapses, the timer calls PtzStopTour on this same channel.
                    var timerAction = new TimerAction(documentIn.TimeOut, channel.PtzStopTour);
                    timerAction.Start();
                    // The entry is keyed by device, channel and tour number, the same three values
                    // the stop request uses to find it.
                    _ptzHolder.Add(ptzInfo, timerAction);
                }
            }
            catch (Exception ex)
            {
                _loggerHelper.WriteLog(documentIn.Header.Session, ex.Message);
                throw new PtzCommandErrorException();
            }

            return documentOut;
        }

        public PtzTemplateBypassStopOut PtzTemplateBypassStop(PtzTemplateBypassStopIn documentIn, PtzTemplateBypassStopOut documentOut)
        {
            IChannel channel = GetChannel(documentIn.DeviceGuid, documentIn.ChannelNumber);
            if (!channel.PtzEnabled)
            {
                throw new PtzNotSupportException();
            }

            try
            {
                channel.PtzStopTour();
                // The tour is stopped before the entry is removed, and so is its timer, so that it
                // cannot stop a tour started later on the channel.
                PtzInfo ptzInfo = _ptzHolder.GetPtz(documentIn.DeviceGuid, documentIn.ChannelNumber, documentIn.Number);
                // When no timed tour is registered for these values, only the device stop runs.
                if (ptzInfo != null)
                {
                    _ptzHolder.GetValue(ptzInfo).Stop();
                }
                // RemovePtz searches by the three values again and does nothing if none match.
                _ptzHolder.RemovePtz(documentIn.DeviceGuid, documentIn.ChannelNumber, documentIn.Number);
            }
            catch (Exception ex)
            {
                _loggerHelper.WriteLog(documentIn.Header.Session, ex.Message);
                throw new PtzCommandErrorException();
            }

            return documentOut;
        }
    }
}
