/*
 * Tests drive a CaptureDevice through its LCCaptureDevice interface and check the ordered lines
 * its events write to a log, plus the bytes read through the IStream objects it returns. xUnit
 * builds a new instance for each test, so each test has its own device, log and temporary
 * directory. The constructor subscribes before any test step runs, so every event is recorded;
 * tests call log.Clear() when they need to drop the events of earlier steps. ManagerTests reuses
 * DeviceXml and Record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using LCCoreLib;
using Stubs;

namespace Tests
{
    /// <summary>What a device's calls bring to its handlers and through its streams.</summary>
    public class DeviceTests
    {
        /// <summary>
        /// Typed as the interface so tests exercise its members; tests that need DetectMotion cast
        /// back to CaptureDevice.
        /// </summary>
        private readonly LCCaptureDevice device = new CaptureDevice();
        private readonly List<string> log;
        private readonly string outDir = Directory.CreateTempSubdirectory().FullName;

        public DeviceTests()
        {
            // Subscribing here, before any test body runs, means no event raised by a test step
            // can go unlogged.
            log = Record(device);
        }

        /// <summary>
        /// The config string becomes text content, so ToString escapes it: "&lt;Camera Name='A'
        /// /&gt;" yields "&lt;Device&gt;&lt;DeviceConfig&gt;&amp;lt;Camera Name='A'
        /// /&amp;gt;&lt;/DeviceConfig&gt;&lt;/Device&gt;"; ManagerTests expects GetDeviceConfig to
        /// return the unescaped string.
        /// </summary>
        public static string DeviceXml(string deviceConfig) =>
            new XElement("Device", new XElement(nameof(ConfigType.DeviceConfig), deviceConfig)).ToString();

        /// <summary>Subscribes a handler on each device event, each writing one line to the returned log.</summary>
        public static List<string> Record(LCCaptureDevice device)
        {
            var log = new List<string>();
            // Assert.Same fails the test at the moment an event arrives with a sender other than
            // the device being recorded.
            void Add(object source, string line)
            {
                Assert.Same(device, source);
                log.Add(line);
            }
            // The "O" format has no spaces, which lets MotionIsReportedOnlyWhileMonitoring take
            // the time as the second space-separated token.
            device.OnExecCaptureAction += (d, time, trigger) => Add(d, $"OnExecCaptureAction {(ActionTrigger)trigger} {time:O}");
            // Status is logged as a number, so tests compare it with (int) of a Status value or a
            // flag combination such as Active | Monitoring.
            device.OnChangeStatus += (d, status) => Add(d, $"OnChangeStatus {status}");
            device.OnError += (d, code, parameter) => Add(d, $"OnError {(ErrorCode)code} {parameter}");
            device.OnChangeConfig += (d, type) => Add(d, $"OnChangeConfig {(ConfigType)type}");
            device.OnDetectedMotion += (d, time) => Add(d, $"OnDetectedMotion {time:O}");
            device.OnStartRec += d => Add(d, "OnStartRec");
            device.OnEndRec += d => Add(d, "OnEndRec");
            device.OnChangeVideoSize += (d, width, height) => Add(d, $"OnChangeVideoSize {width}x{height}");
            device.OnCreatedRecFile += (d, path) => Add(d, $"OnCreatedRecFile {path}");
            return log;
        }

        /// <summary>
        /// Reads from the current position in 100000-byte chunks until a read returns 0; a
        /// 921600-byte snapshot takes nine full chunks, one of 21600 and a final empty read.
        /// </summary>
        private static byte[] ReadAll(IStream stream)
        {
            var bytes = new List<byte>();
            byte[] buffer = new byte[100000];
            uint read;
            do
            {
                // Passing buffer[0] by reference hands the stream the start of the array to fill.
                stream.RemoteRead(out buffer[0], (uint)buffer.Length, out read);
                bytes.AddRange(buffer[..(int)read]);
            } while (read > 0);
            return bytes.ToArray();
        }

        private static ulong Size(IStream stream)
        {
            // Flag 1 is STATFLAG_NONAME, so Stat returns no name string and only the size is used.
            stream.Stat(out tagSTATSTG stat, 1);
            return stat.cbSize.QuadPart;
        }

        [Fact]
        public void EachSetRaisesItsConfigTypeAndTheSettingsComeBackFromXml()
        {
            device.SetDeviceConfig("<Camera />");
            device.SetRecConfig("<Recording />");
            device.SetMonitoringConfig("<Motion />");
            device.SetTimerConfig("<Timer />");
            device.SetManualConfig("<Manual />");
            device.SetBroadcastConfig("<Broadcast />");
            device.SetDeviceConnectionConfig("<Connection />");

            // The copy has no handlers, so the log holds only the original device's seven events.
            LCCaptureDevice copy = new CaptureDevice();
            copy.InitializeFromXML(device.SaveToXML());

            Assert.Equal(new[]
            {
                "OnChangeConfig DeviceConfig", "OnChangeConfig RecordingConfig", "OnChangeConfig MotionConfig", "OnChangeConfig TimerConfig",
                "OnChangeConfig ManualConfig", "OnChangeConfig BroadcastConfig", "OnChangeConfig DeviceConnectionConfig",
            }, log);
            Assert.Equal(
                new[] { "<Camera />", "<Recording />", "<Motion />", "<Timer />", "<Manual />", "<Broadcast />", "<Connection />" },
                new[] { copy.GetDeviceConfig(), copy.GetRecConfig(), copy.GetMonitoringConfig(), copy.GetTimerConfig(), copy.GetManualConfig(), copy.GetBroadcastConfig(), copy.GetDeviceConnectionConfig() });
        }

        [Fact]
        public void MalformedXmlIsRefused()
        {
            // Both inputs are incomplete XML; the empty log shows that neither call raised an
            // event before failing.
            Assert.Throws<XmlException>(() => device.InitializeFromXML("<Device>"));
            Assert.Throws<XmlException>(() => device.DoCaptureActionByXML("<Action"));
            Assert.Empty(log);
        }

        [Fact]
        public void DisconnectEndsRecordingAndMonitoring()
        {
            device.Connect();
            device.StartMonitoring();
            device.StartRec(outDir, "a.avi");
            log.Clear();
            // A single status change straight to NoConnect is expected, with no intermediate
            // status that drops only Monitoring or Recording.
            device.Disconnect();

            Assert.Equal(new[] { "OnEndRec", $"OnChangeStatus {(int)Status.NoConnect}" }, log);
        }

        [Fact]
        public void MotionIsReportedOnlyWhileMonitoring()
        {
            // Connect logs Connecting then Active; the motion detected before StartMonitoring and
            // after StopMonitoring must log nothing.
            device.Connect();
            ((CaptureDevice)device).DetectMotion();
            device.StartMonitoring();
            ((CaptureDevice)device).DetectMotion();
            device.StopMonitoring();
            ((CaptureDevice)device).DetectMotion();

            // log[3] is the OnDetectedMotion line; the capture action it triggers must carry the
            // same time.
            string time = log[3].Split(' ')[1];
            Assert.Equal(new[]
            {
                $"OnChangeStatus {(int)Status.Connecting}", $"OnChangeStatus {(int)Status.Active}",
                $"OnChangeStatus {(int)(Status.Active | Status.Monitoring)}",
                $"OnDetectedMotion {time}", $"OnExecCaptureAction MotionTrigger {time}",
                $"OnChangeStatus {(int)Status.Active}",
            }, log);
        }

        [Fact]
        public void RecordingCreatesItsFileAndStopRecEndsIt()
        {
            device.Connect();
            log.Clear();
            // The "new" subdirectory does not exist yet, so the test also expects StartRec to
            // create it.
            device.StartRec(Path.Combine(outDir, "new"), "a.avi");
            device.StopRec();

            string path = Path.Combine(outDir, "new", "a.avi");
            Assert.True(File.Exists(path));
            Assert.Equal(new[]
            {
                "OnStartRec", "OnCreatedRecFile " + path, $"OnChangeStatus {(int)(Status.Active | Status.Recording)}",
                "OnEndRec", $"OnChangeStatus {(int)Status.Active}",
            }, log);
        }

        [Fact]
        public void RecordingErrorsGoToOnError()
        {
            // A regular file named "file" makes Path.Combine(file, "sub") a directory that cannot
            // be created.
            string file = Path.Combine(outDir, "file");
            File.WriteAllText(file, "");
            // Before Connect, StartRec must fail with StartRecFailed, parameter 0 and no status
            // change.
            device.StartRec(outDir, "a.avi");
            device.Connect();
            device.StartRec("", "a.avi");
            device.StartRec(Path.Combine(file, "sub"), "a.avi");

            Assert.Equal(new[]
            {
                "OnError CaptureActionRecErrorStartRecFailed 0", $"OnChangeStatus {(int)Status.Connecting}", $"OnChangeStatus {(int)Status.Active}",
                "OnError CaptureActionRecErrorInvalidArgument 0", "OnError CaptureActionRecErrorCreateDirectoryFailed 0",
            }, log);
            // None of the failed starts may leave a.avi in the output directory.
            Assert.False(File.Exists(Path.Combine(outDir, "a.avi")));
        }

        [Fact]
        public void CaptureActionsCarryTheirTrigger()
        {
            device.DoCaptureAction((int)ActionTrigger.TimerTrigger);
            device.DoCaptureActionByXML("<Action />");

            Assert.StartsWith("OnExecCaptureAction TimerTrigger ", log[0]);
            Assert.StartsWith("OnExecCaptureAction ManualTrigger ", log[1]);
            // Exactly two lines: the device is never connected, so no status events join the
            // capture actions.
            Assert.Equal(2, log.Count);
        }

        [Fact]
        public void SnapShotIsABlankFrameReadThroughTheStream()
        {
            // 640 * 480 * 3 is 921600 bytes, all expected to be zero.
            IStream snapshot = device.SnapShot();
            byte[] bytes = ReadAll(snapshot);
            // Origin 2 is STREAM_SEEK_END, so offset -10 moves to 921590 and the following ReadAll
            // returns the last 10 bytes.
            snapshot.RemoteSeek(new _LARGE_INTEGER { QuadPart = -10 }, 2, out _ULARGE_INTEGER position);

            Assert.Equal(640 * 480 * 3, bytes.Length);
            Assert.All(bytes, b => Assert.Equal(0, b));
            Assert.Equal((ulong)bytes.Length, Size(snapshot));
            Assert.Equal((ulong)bytes.Length - 10, position.QuadPart);
            Assert.Equal(10, ReadAll(snapshot).Length);
            Assert.Equal(bytes, (byte[])device.GetCurrentPreviewImage());
        }

        [Fact]
        public void AudioFrameHoldsTwentyMillisecondsInTheStreamFormat()
        {
            // 8000 / 50 is 160 samples, or 20 ms; 160 * 1 channel * 16 bits / 8 is 320 bytes, all
            // expected to be zero.
            device.GetAudioStreamInfo(out int bits, out int channels, out int rate);
            IStream frame = device.GetCurrentAudioFrame();

            Assert.Equal((16, 1, 8000), (bits, channels, rate));
            Assert.Equal(new byte[rate / 50 * channels * bits / 8], ReadAll(frame));
            Assert.Equal((ulong)(rate / 50 * channels * bits / 8), Size(frame));
        }

        [Fact]
        public void OnlyRotationsThatSwapTheSidesReportANewSize()
        {
            // 180 keeps 640x480 and raises nothing; 90 swaps to 480x640; 270 keeps the portrait
            // sides and raises nothing; 0 swaps back.
            device.RotateVideo(180);
            device.RotateVideo(90);
            device.RotateVideo(270);
            device.RotateVideo(0);

            Assert.Equal(new[] { "OnChangeVideoSize 480x640", "OnChangeVideoSize 640x480" }, log);
        }
    }
}
