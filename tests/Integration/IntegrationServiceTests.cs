/*
 * Drives the integration WCF service end to end through a BasicHttpBinding channel to the hosts
 * that the shared fixture opened, and checks result codes, archive_event and system_log rows, and
 * the in-process camera state. Each test gets its own channel factory, aborted in Dispose, and
 * logs in as admin through Login to get a session Guid that its request headers carry. Database
 * state is read with Scalar, and device state comes from the perimeter in the IoC container, so
 * the fixture's database path is set again before each test. The streamed file download goes
 * through the separate message-level contract IVideoStreamingMessages.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using System.Threading;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.RuleService;
using JALTEVIK.BusinessLogic.SystemLog;
using JALTEVIK.Data;
using JALTEVIK.Integration;
using JALTEVIK.Integration.WCF;
using JALTEVIK.IntegrationInterface.XmlSchemas;
using JALTEVIK.IntegrationInterface.XmlSchemas.Alarm;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;
using JALTEVIK.IntegrationInterface.XmlSchemas.Video;
using Xunit;
using static Tests.Integration.IntegrationDatabase;

namespace Tests.Integration
{
    /// <summary>
    /// Its contract Name and action match the streaming service's GetVideoFile, so StreamVideoFile
    /// can send a hand-built message to that host; ReplyAction "*" accepts any action on the reply.
    /// </summary>
    [ServiceContract(Name = "IIntegrationVideoStreaming")]
    public interface IVideoStreamingMessages
    {
        [OperationContract(Action = "http://tempuri.org/IIntegrationVideoStreaming/GetVideoFile", ReplyAction = "*")]
        Message GetVideoFile(Message request);
    }

    /// <summary>
    /// Jobs J1-J8 through a WCF client on localhost against the hosts WcfStarter opened.
    /// </summary>
    [Collection("Database")]
    public class IntegrationServiceTests : IClassFixture<IntegrationServiceFixture>, IDisposable
    {
        private readonly ChannelFactory<IIntegration> _factory;
        private readonly IIntegration _service;

        public IntegrationServiceTests(IntegrationServiceFixture fixture)
        {
            // Database.Path is process-wide state; setting it back to the fixture's path makes
            // Scalar and the container's services use this fixture's database in every test.
            Database.Path = fixture.DatabasePath;
            // The message size limit is raised from the binding's default of 65536 bytes so that
            // large replies, such as video file segments, are accepted.
            _factory = new ChannelFactory<IIntegration>(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue },
                IntegrationServiceFixture.Address(NetworkConstants.Integration));
            _service = _factory.CreateChannel();
        }

        public void Dispose()
        {
            // Abort drops the channels without a closing exchange, so Dispose does not throw even
            // when a failed test has left the factory faulted.
            _factory.Abort();
        }

        private static HeaderRequest Header(Guid session)
        {
            // Each request carries a new Request Guid; only the Session Guid ties the calls of one
            // test together.
            return new HeaderRequest { Session = session, Request = Guid.NewGuid() };
        }

        private static int Code(DocumentOutBase document)
        {
            // Result code of any reply; every successful call in these tests answers 0.
            return document.Header.HeaderResponseMessage.Code;
        }

        private Guid Login()
        {
            // The client picks the session Guid itself, and the later calls made with that Guid
            // succeed.
            var session = Guid.NewGuid();
            Assert.Equal(0, Code(_service.SessionInitialiazation(new SessionInitialiazationIn { Header = Header(session), Login = "admin", Password = "admin" })));
            return session;
        }

        private static JALTEVIK.BusinessLogic.Perimeter.Device Camera()
        {
            // Cast to the concrete device class to reach its Camera, where the tests read back the
            // preset and tour that the service set.
            return (JALTEVIK.BusinessLogic.Perimeter.Device)IoCService.IoCService.Instance.Get<ISystemPerimeter>().GetDevice(IntegrationDatabase.Camera, false);
        }

        [Fact]
        public void J1_SessionsOpenWithTheRightPasswordOnlyAndCloseForGood()
        {
            // A wrong password answers 101 with the fixed information text checked below.
            var wrong = _service.SessionInitialiazation(new SessionInitialiazationIn { Header = Header(Guid.NewGuid()), Login = "admin", Password = "nimda" });
            Assert.Equal(101, Code(wrong));
            Assert.Equal("Вход не выполнен", wrong.Header.HeaderResponseMessage.Information);

            var session = Login();
            Assert.Equal(0, Code(_service.SessionKeepAlive(new SessionKeepAliveIn { Header = Header(session) })));
            Assert.Equal(0, Code(_service.GetPerimeter(new PerimeterIn { Header = Header(session) })));
            // After SessionClose the same Guid gets 103 on every call, keep-alive included, so a
            // closed session cannot be kept alive again.
            Assert.Equal(0, Code(_service.SessionClose(new SessionCloseIn { Header = Header(session) })));
            Assert.Equal(103, Code(_service.GetPerimeter(new PerimeterIn { Header = Header(session) })));
            Assert.Equal(103, Code(_service.SessionKeepAlive(new SessionKeepAliveIn { Header = Header(session) })));
        }

        [Fact]
        public void J1_RequestsLoggedAgainAddNoSerializerAssembly()
        {
            // XmlSerializer emits its run-time assemblies under the name Microsoft.GeneratedCode;
            // the count must stay the same, so a second login reuses whatever the first one
            // generated.
            Func<int> generated = () => AppDomain.CurrentDomain.GetAssemblies().Count(a => a.GetName().Name == "Microsoft.GeneratedCode");
            // This first login runs before counting, so any generation that happens once is
            // already done.
            Login();
            var count = generated();
            Login();
            Assert.Equal(count, generated());
        }

        [Fact]
        public void J1_ALoginRepeatedUnderTheSameSessionClosesWithOneClose()
        {
            var session = Login();
            // A second login under a session Guid that is already open still answers 0, and a
            // single SessionClose is enough for the Guid to get 103 afterwards.
            Assert.Equal(0, Code(_service.SessionInitialiazation(new SessionInitialiazationIn { Header = Header(session), Login = "admin", Password = "admin" })));
            Assert.Equal(0, Code(_service.SessionClose(new SessionCloseIn { Header = Header(session) })));
            Assert.Equal(103, Code(_service.GetPerimeter(new PerimeterIn { Header = Header(session) })));
        }

        [Fact]
        public void Wcf_EndpointAddressOfAProtocolTakesTheConfiguredPort()
        {
            // The port comes from the configured endpoint and not from the fixture's free port;
            // the test expects 8000.
            Assert.Equal(8000, WcfAutomationHelper.GetEndpointAddress(NetworkConstants.Integration, "localhost", "http").Uri.Port);
        }

        [Fact]
        public void Wcf_HostFromAnAddressWithAPathIsTheBareHostName()
        {
            // Both the scheme and the path are stripped, leaving only the host name.
            Assert.Equal("hostname", WcfAutomationHelper.GetHostFromAddress("http://hostname/webstreaming"));
        }

        [Fact]
        public void J2_PerimeterListsDevicesChannelsStreamsAndLinksWithRemovedOnesLast()
        {
            var session = Login();
            var devices = _service.GetPerimeter(new PerimeterIn { Header = Header(session) }).Devices;
            // Devices come in this order, with the deleted ones after the live ones; IsDeleted is
            // set for both Deleting and Removed.
            Assert.Equal(new[] { "Camera", "Offline", "Deleting", "Removed" }, devices.Select(d => d.Name));
            Assert.Equal(new[] { false, false, true, true }, devices.Select(d => d.IsDeleted));
            // Status is checked only for the two devices that are not deleted.
            Assert.Equal(new[] { "ONLINE", "OFFLINE" }, devices.Take(2).Select(d => d.Status.ToString()));
            // Camera's first channel holds the PTZ settings and two RTSP links, the first with an
            // explicit port 8554, which J8 reads back.
            var ptz = devices[0].Channels[0];
            Assert.True(ptz.IsPtz);
            Assert.Equal(10, ptz.CountPresets);
            Assert.Equal(2, ptz.Vendor);
            Assert.Equal(new[] { "rtsp://localhost:8554/ch1/main", "rtsp://localhost/ch1/sub" }, ptz.Streams.Select(s => s.Rtsp));
            // A channel without an RTSP link still lists exactly one stream, with no address.
            Assert.Equal("", devices[0].Channels[1].Streams.Single().Rtsp);

            // Subscribing and unsubscribing need a live session; an unknown Guid gets 103, as the
            // other calls do.
            Assert.Equal(0, Code(_service.SubscribePerimeterChanged(new SubscribePerimeterChangedIn { Header = Header(session) })));
            Assert.Equal(0, Code(_service.UnsubscribePerimeterChanged(new UnsubscribePerimeterChangedIn { Header = Header(session) })));
            Assert.Equal(103, Code(_service.SubscribePerimeterChanged(new SubscribePerimeterChangedIn { Header = Header(Guid.NewGuid()) })));
        }

        [Fact]
        public void J3_J4_RecordingStopsByItselfOrOnRequestAndItsFileComesInSegmentsAndAsAStream()
        {
            var session = Login();
            var byItself = Guid.NewGuid();
            // TimeOut 2 and the 2800 ms sleep below mean the recording has ended by itself before
            // Stop is called; StarTime must fall within the last five seconds of local time.
            var started = _service.VideoRecordStart(new VideoRecordStartIn { Header = Header(session), DeviceGuid = IntegrationDatabase.Camera, ChannelNumber = 2, EventGuid = byItself, TimeOut = 2 });
            Assert.Equal(0, Code(started));
            Assert.InRange(started.StarTime, DateTime.Now.AddSeconds(-5), DateTime.Now);
            var file = new VideoFileIn { Header = Header(session), DeviceGuid = IntegrationDatabase.Camera, ChannelNumber = 2, EventGuid = byItself };
            // While the recording is still running, GetVideoFile answers 405 instead of a partial
            // file.
            Assert.Equal(405, Code(_service.GetVideoFile(file)));
            Thread.Sleep(2800);
            // A recording that has already stopped by itself answers 404 to Stop.
            Assert.Equal(404, Code(_service.VideoRecordStop(new VideoRecordStopIn { Header = Header(session), EventGuid = byItself })));

            // The archive_event row keyed by the external event Guid gives the path of the
            // recorded file, which is the reference the downloads below are compared against.
            var recorded = File.ReadAllBytes((string)Scalar("select file_path from archive_event where external_event = @p0", byItself.ToString()));
            // The file must be longer than one segment, so that the loop below needs more than one
            // request.
            Assert.True(recorded.Length > ArchiveImpSegment, "two seconds of the stand-in stream span segments");
            var received = new MemoryStream();
            VideoFileOut segment;
            // Each reply says which segment number to ask for next, and the loop sends it back
            // until HasNextSegment is false; for example, a file of two and a half segments takes
            // three requests, and the last reply carries NextNumberSegment 0, as checked after the
            // loop.
            do
            {
                segment = _service.GetVideoFile(file);
                Assert.Equal(0, Code(segment));
                received.Write(segment.FileContent, 0, segment.FileContent.Length);
                file.NumberSegment = segment.NextNumberSegment;
            } while (segment.HasNextSegment);
            Assert.Equal(0, segment.NextNumberSegment);
            Assert.Equal(recorded, received.ToArray());

            // The streamed download must return the same bytes with ErrorCode 0 and leave the file
            // on disk; an unknown session gets 103 on this path too.
            Assert.Equal(Tuple.Create(0, recorded), StreamVideoFile(session, byItself));
            Assert.True(File.Exists((string)Scalar("select file_path from archive_event where external_event = @p0", byItself.ToString())));
            Assert.Equal(103, StreamVideoFile(Guid.NewGuid(), byItself).Item1);

            var onRequest = Guid.NewGuid();
            // A 600-second timeout keeps this recording running, so the explicit Stop is what ends
            // it and sets end_time, which is then a string rather than DBNull.
            Assert.Equal(0, Code(_service.VideoRecordStart(new VideoRecordStartIn { Header = Header(session), DeviceGuid = IntegrationDatabase.Camera, ChannelNumber = 2, EventGuid = onRequest, TimeOut = 600 })));
            Assert.Equal(0, Code(_service.VideoRecordStop(new VideoRecordStopIn { Header = Header(session), EventGuid = onRequest })));
            Assert.IsType<string>(Scalar("select end_time from archive_event where external_event = @p0", onRequest.ToString()));
            // An event Guid with no recording answers 404.
            Assert.Equal(404, Code(_service.GetVideoFile(new VideoFileIn { Header = Header(session), DeviceGuid = IntegrationDatabase.Camera, ChannelNumber = 2, EventGuid = Guid.NewGuid() })));
        }

        /// <summary>
        /// IntegrationVideoStreaming.GetVideoFile through a message-level client: Mono's client cannot
        /// read a message-contract reply with a stream body, so the reply message is read here.
        /// </summary>
        private static Tuple<int, byte[]> StreamVideoFile(Guid session, Guid externalEvent)
        {
            // Namespace shared by the request headers, the body element and the reply elements
            // read below.
            const string ns = "http://tempuri.org/";
            // TransferMode.Streamed lets the reply body be read as it arrives; the factory is
            // aborted in finally whatever the outcome.
            var factory = new ChannelFactory<IVideoStreamingMessages>(new BasicHttpBinding { TransferMode = TransferMode.Streamed, MaxReceivedMessageSize = int.MaxValue },
                IntegrationServiceFixture.Address(NetworkConstants.IntegrationVideoStreaming));
            try
            {
                // The body is an empty VideoFileStreamingIn element; every request field travels
                // as a SOAP header, each created with mustUnderstand set by the last argument.
                var request = Message.CreateMessage(MessageVersion.Soap11, "http://tempuri.org/IIntegrationVideoStreaming/GetVideoFile", XmlReader.Create(new StringReader("<VideoFileStreamingIn xmlns='" + ns + "'/>")));
                request.Headers.Add(MessageHeader.CreateHeader("Session", ns, session, true));
                request.Headers.Add(MessageHeader.CreateHeader("Request", ns, Guid.NewGuid(), true));
                request.Headers.Add(MessageHeader.CreateHeader("DeviceGuid", ns, IntegrationDatabase.Camera, true));
                request.Headers.Add(MessageHeader.CreateHeader("ChannelNumber", ns, 2, true));
                request.Headers.Add(MessageHeader.CreateHeader("EventGuid", ns, externalEvent, true));
                var reply = factory.CreateChannel().GetVideoFile(request);
                var body = reply.GetReaderAtBodyContents();
                // Moves the reader onto the FileContent element, whose text holds the file bytes
                // in base64.
                body.ReadToFollowing("FileContent", ns);
                var content = new MemoryStream();
                var buffer = new byte[65536];
                int read;
                // Reads up to 64 KB per pass until the decoder returns 0; with an empty
                // FileContent element the loop does not run and the result is an empty array.
                while (!body.IsEmptyElement && (read = body.ReadElementContentAsBase64(buffer, 0, buffer.Length)) > 0)
                    content.Write(buffer, 0, read);
                // The result code comes from the ErrorCode reply header, not from the body.
                return Tuple.Create(reply.Headers.GetHeader<int>("ErrorCode", ns), content.ToArray());
            }
            finally
            {
                factory.Abort();
            }
        }

        /// <summary>
        /// Segment size of the archive implementation, used to require a recorded file that needs
        /// more than one segment.
        /// </summary>
        private const int ArchiveImpSegment = JALTEVIK.IntegrationSupport.Implementation.ArchiveImp.SegmentSize;

        [Fact]
        public void J5_PtzPresetAndTourReachTheCameraAndTheTourStopsOnRequestOrAfterItsTimeOut()
        {
            var session = Login();
            Assert.Equal(0, Code(_service.SetPtzPreset(new PtzPresetIn { Header = Header(session), DeviceGuid = IntegrationDatabase.Camera, ChannelNumber = 1, Number = 7 })));
            // The preset set through the service must be the one held for channel 1 of the camera.
            Assert.Equal(7, Camera().Camera.GetPreset(1));

            // A tour stopped on request keeps its timer from stopping the next tour
            Assert.Equal(0, Code(_service.PtzTemplateBypassStart(new PtzTemplateBypassStartIn { Header = Header(session), DeviceGuid = IntegrationDatabase.Camera, ChannelNumber = 1, Number = 2, TimeOut = 1 })));
            // GetTour returns the running tour number, and 0 after the stop on request.
            Assert.Equal(2, Camera().Camera.GetTour(1));
            Assert.Equal(0, Code(_service.PtzTemplateBypassStop(new PtzTemplateBypassStopIn { Header = Header(session), DeviceGuid = IntegrationDatabase.Camera, ChannelNumber = 1, Number = 2 })));
            Assert.Equal(0, Camera().Camera.GetTour(1));
            // Tour 3 has a two-second timeout. At 1.5 s it must still run, which shows that tour
            // 2's one-second timer, due by then, did not stop it. At 3 s its own timeout has
            // stopped it.
            Assert.Equal(0, Code(_service.PtzTemplateBypassStart(new PtzTemplateBypassStartIn { Header = Header(session), DeviceGuid = IntegrationDatabase.Camera, ChannelNumber = 1, Number = 3, TimeOut = 2 })));
            Thread.Sleep(1500);
            Assert.Equal(3, Camera().Camera.GetTour(1));
            Thread.Sleep(1500);
            Assert.Equal(0, Camera().Camera.GetTour(1));
        }

        /// <summary>
        /// Each row gives a device Guid, a channel, a preset and the expected code; the devices are
        /// Camera, Offline, Deleting, Removed and a Guid that is not in the database, which answers
        /// the same code as Removed.
        /// </summary>
        [Theory]
        [InlineData("11111111-0000-0000-0000-000000000001", 2, 1, 501)]
        [InlineData("11111111-0000-0000-0000-000000000001", 1, 0, 505)]
        [InlineData("11111111-0000-0000-0000-000000000001", 9, 1, 304)]
        [InlineData("11111111-0000-0000-0000-000000000002", 1, 1, 303)]
        [InlineData("11111111-0000-0000-0000-000000000003", 1, 1, 301)]
        [InlineData("11111111-0000-0000-0000-000000000004", 1, 1, 300)]
        [InlineData("99999999-0000-0000-0000-000000000000", 1, 1, 300)]
        public void J5_PtzAnswersTheDeviceChannelAndCommandErrors(string device, int channel, int preset, int code)
        {
            // Each row logs in anew, so the session is live and only the device, channel and
            // preset decide the code.
            var answer = _service.SetPtzPreset(new PtzPresetIn { Header = Header(Login()), DeviceGuid = new Guid(device), ChannelNumber = channel, Number = preset });
            Assert.Equal(code, Code(answer));
        }

        [Fact]
        public void J6_SnapshotsAnswerAfterTheSessionCheck()
        {
            // As written: with a live session the answer is a new document without a header
            var session = Login();
            Assert.Null(_service.SnapshotDo(new SnapshotDoIn { Header = Header(session) }).Header);
            Assert.Null(_service.GetSnapshotImage(new SnapshotImageIn { Header = Header(session) }).Header);
            // Unknown sessions are still refused with 103.
            Assert.Equal(103, Code(_service.SnapshotDo(new SnapshotDoIn { Header = Header(Guid.NewGuid()) })));
            Assert.Equal(103, Code(_service.GetSnapshotImage(new SnapshotImageIn { Header = Header(Guid.NewGuid()) })));
        }

        [Fact]
        public void J6_SnapshotReplyCarriesItsGuid()
        {
            // Round-trips a SnapshotDoOut through DataContractSerializer in memory, which shows
            // that Guid is part of its data contract; no service call is made.
            var serializer = new DataContractSerializer(typeof(SnapshotDoOut));
            var stream = new MemoryStream();
            var guid = Guid.NewGuid();
            serializer.WriteObject(stream, new SnapshotDoOut { Guid = guid });
            stream.Position = 0;
            Assert.Equal(guid, ((SnapshotDoOut)serializer.ReadObject(stream)).Guid);
        }

        [Fact]
        public void J7_AlarmRuleRunsItsReactionsForTheSessionUserAndTellsTheAlarmWindow()
        {
            var session = Login();
            // The sample data holds a single rule, named Gate, and Rule is its id.
            var rules = _service.GetAlarmRules(new AlarmRulesIn { Header = Header(session) }).AlarmRules;
            Assert.Equal("Gate", rules.Single().Name);
            Assert.Equal(0, Code(_service.AlarmRuleCheckExist(new AlarmRuleCheckExistIn { Header = Header(session), AlarmRuleGuid = Rule })));
            // An unknown rule id answers 702 both to the existence check and to execution.
            Assert.Equal(702, Code(_service.AlarmRuleCheckExist(new AlarmRuleCheckExistIn { Header = Header(session), AlarmRuleGuid = Guid.NewGuid() })));
            Assert.Equal(702, Code(_service.AlarmRuleExecute(new AlarmRuleExecuteIn { Header = Header(session), AlarmRuleGuid = Guid.NewGuid() })));

            AlarmWindowMessage message = null;
            // The handler keeps the last message it sees; the service comes from the shared
            // container, so the handler is removed in finally and does not outlive this test.
            EventHandler<AlarmWindowMessage> handler = (s, m) => message = m;
            var alarmWindow = IoCService.IoCService.Instance.Get<IAlarmWindowMessageService>();
            alarmWindow.MessageReceived += handler;
            var externalEvent = Guid.NewGuid();
            try
            {
                // The request names the login "someone", but the checks below expect the session's
                // user, admin, in the alarm window message and in the system log.
                Assert.Equal(0, Code(_service.AlarmRuleExecute(new AlarmRuleExecuteIn { Header = Header(session), AlarmRuleGuid = Rule, ExternalEventGuid = externalEvent, Login = "someone" })));
            }
            finally
            {
                alarmWindow.MessageReceived -= handler;
            }
            Assert.Equal("admin", message.UserName);
            Assert.Equal("Gate", message.RuleName);
            // The rule's reactions reach these three channels in this order, and its preset
            // reaction leaves preset 5 on Camera's channel 1.
            Assert.Equal(new[] { "PTZ", "Fixed", "Offline 1" }, message.Channels.Select(c => c.Name));
            Assert.Equal(5, Camera().Camera.GetPreset(1));
            // The reaction's recording stops after its second; wait for it while this database is current
            for (var i = 0; i < 50 && Scalar("select end_time from archive_event where external_event = @p0 and channel_id = 2", externalEvent.ToString()) is DBNull; i++)
                Thread.Sleep(100);
            // The poll above allows up to 50 waits of 100 ms, about five seconds, for end_time to
            // be set on the channel 2 row.
            Assert.IsType<string>(Scalar("select end_time from archive_event where external_event = @p0 and channel_id = 2", externalEvent.ToString()));
            // Exactly one ExternalClientAlarm entry is logged under admin; count(*) comes back as
            // a long, hence 1L.
            Assert.Equal(1L, Scalar("select count(*) from system_log where event_type = @p0 and user_name = 'admin'", (int)SystemLogEventTypes.ExternalClientAlarm));
        }

        [Fact]
        public void J8_StreamAddressComesFromTheChannelsRtspLinksOr801()
        {
            var session = Login();
            // The main stream answers with the channel's first RTSP link as stored, and the port
            // is taken from that link.
            var main = _service.VideoStreamingStart(new ChannelStreamingStartIn { Header = Header(session), DeviceGuid = IntegrationDatabase.Camera, ChannelNumber = 1, StreamNumber = StreamType.MAIN_STREAM });
            Assert.Equal(0, Code(main));
            Assert.Equal("rtsp://localhost:8554/ch1/main", main.EndPointAdress);
            Assert.Equal(8554, main.EndPointPort);
            var extra = _service.VideoStreamingStart(new ChannelStreamingStartIn { Header = Header(session), DeviceGuid = IntegrationDatabase.Camera, ChannelNumber = 1, StreamNumber = StreamType.EXTRA_STREAM1 });
            // The extra stream's link has no port, so the answer uses 554, the default RTSP port.
            Assert.Equal(554, extra.EndPointPort);
            // Channel 2 gets code 801 instead of an address.
            Assert.Equal(801, Code(_service.VideoStreamingStart(new ChannelStreamingStartIn { Header = Header(session), DeviceGuid = IntegrationDatabase.Camera, ChannelNumber = 2, StreamNumber = StreamType.MAIN_STREAM })));
        }
    }
}
