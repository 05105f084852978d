// Runs every job of the two interop libraries once, against the stand-ins in stubs/.
// Usage: dotnet run --project example -- OUTPUT_FOLDER
using System;
using System.IO;
using System.Linq;
using LC3DPreviewLib;
using LCCoreLib;
using Stubs;

if (args.Length != 1)
{
    Console.Error.WriteLine("usage: Example OUTPUT_FOLDER");
    return 2;
}
string outDir = Path.GetFullPath(args[0]);
Directory.CreateDirectory(outDir);
string settings = Path.Combine(outDir, "devices.xml");

LCCaptureManager manager = new CaptureManager(settings);
manager.OnLoad += () => Console.WriteLine("OnLoad");
manager.OnSave += () => Console.WriteLine("OnSave");
manager.OnDelDevice += (index, device) => Console.WriteLine($"OnDelDevice: {index} {Name(device)}");
// Each device added through AddDevice or AddDevice2 passes through this handler, so its events are
// hooked before any later call on it. Devices that a manager loads in Initialize raise no
// OnAddDevice and stay unwatched.
manager.OnAddDevice += device =>
{
    Console.WriteLine($"OnAddDevice: {Name(device)}");
    Watch((LCCaptureDevice)device);
};

manager.Initialize();
// DeviceXml nests the camera markup as escaped text inside DeviceConfig. InitializeFromXML reads
// the unescaped value, so GetDeviceConfig returns <Camera Name="Front door" /> as written.
manager.AddDevice(DeviceXml("Front door"));
manager.AddDevice2(DeviceXml("Garden"), out LCCaptureDevice garden);
LCCaptureDevice camera = manager.GetDevice(0);
Console.WriteLine($"GetDevice(0): {Name(camera)}");

camera.SetRecConfig("<Recording Codec=\"MJPEG\" />");
Console.WriteLine($"GetRecConfig: {camera.GetRecConfig()}");
// StartRec needs the Active status, so Connect must come first. Connect reports Connecting and
// then Active through OnChangeStatus.
camera.Connect();
// The empty record name is refused with OnError and CaptureActionRecErrorInvalidArgument, and
// nothing is recorded. The next call creates front-door.avi and sets the Recording bit.
camera.StartRec(outDir, "");
camera.StartRec(outDir, "front-door.avi");
camera.StopRec();
camera.StartMonitoring();
((CaptureDevice)camera).DetectMotion();
camera.StopMonitoring();
camera.DoCaptureAction((int)ActionTrigger.ManualTrigger);
camera.DoCaptureActionByXML("<Action Name=\"Snapshot\" />");

// A snapshot holds 640 × 480 × 3 = 921600 bytes. ReadAll takes them in 225 full reads of 4096
// bytes plus one empty read, so both printed numbers are 921600.
IStream snapshot = camera.SnapShot();
Console.WriteLine($"SnapShot: read {ReadAll(snapshot)} bytes, Stat says {Size(snapshot)}");
Console.WriteLine($"GetCurrentPreviewImage: {((byte[])camera.GetCurrentPreviewImage()).Length} bytes");
// The preview map is a Monitor lock, so UnlockPreviewMap must run on the thread that locked it.
camera.LockPreviewMap(1000);
camera.UnlockPreviewMap();
Console.WriteLine("LockPreviewMap, UnlockPreviewMap: done");
camera.InvertVideo(true, false);
Console.WriteLine("InvertVideo(true, false): done");
// A 90-degree turn swaps width and height, so OnChangeVideoSize reports 480x640.
camera.RotateVideo(90);
camera.GetAudioStreamInfo(out int bits, out int channels, out int rate);
Console.WriteLine($"GetAudioStreamInfo: {bits} bit, {channels} channel, {rate} Hz");
// One frame is 8000 / 50 × 1 × 16 / 8 = 320 bytes.
IStream audio = camera.GetCurrentAudioFrame();
Console.WriteLine($"GetCurrentAudioFrame: read {ReadAll(audio)} bytes");
camera.EnableAudioOutput(true);
Console.WriteLine("EnableAudioOutput(true): done");
((CaptureDevice)camera).SensorValue = 21.5f;
Console.WriteLine($"GetCurrentSensorVal: {camera.GetCurrentSensorVal()}");
camera.ShowSettingDialog(0);
manager.ShowAddNewDeviceDialog(0);
manager.ShowSystemSettingDialog(0);
Console.WriteLine("ShowSettingDialog, ShowAddNewDeviceDialog, ShowSystemSettingDialog: cancelled");

// Save runs before DelDevice, so the file keeps both devices. DelDevice(1) then disconnects Garden
// and raises OnDelDevice with index 1.
manager.Save();
manager.DelDevice(1);
manager.Uninitialize();
Console.WriteLine("Uninitialize: done");

// A new manager on the same file rebuilds both saved devices with their settings, including the
// recording config set above.
LCCaptureManager restored = new CaptureManager(settings);
restored.OnLoad += () => Console.WriteLine("OnLoad (second manager)");
restored.Initialize();
int count = 0;
// Holding the lock keeps the count steady. GetDevice past the last index throws
// ArgumentOutOfRangeException, which is an ArgumentException, and this ends the loop with count 2.
restored.LockDeviceArray();
try
{
    for (; ; count++)
        restored.GetDevice(count);
}
catch (ArgumentException)
{
}
finally
{
    restored.UnlockDeviceArray();
}
Console.WriteLine($"Second manager: {count} devices, the first with {restored.GetDevice(0).GetRecConfig()}");

Player3D playerStandIn = new Player3D();
LC3DPlayer player = playerStandIn;
player.Initialize();
Console.WriteLine($"3D player Initialize: {playerStandIn.State}");
player.Show();
Console.WriteLine($"3D player Show: {playerStandIn.State}");
player.Destroy();
Console.WriteLine($"3D player Destroy: {playerStandIn.State}");
return 0;

static string DeviceXml(string name) =>
    new System.Xml.Linq.XElement("Device", new System.Xml.Linq.XElement("DeviceConfig", $"<Camera Name=\"{name}\" />")).ToString();

static string Name(object device) => ((LCCaptureDevice)device).GetDeviceConfig();

// A status of 0 prints as NoConnect. Any other value lists every nonzero member whose bits it
// contains, joined with | in the enum's value order.
static string StatusName(int status) =>
    status == 0 ? "NoConnect" : string.Join("|", Enum.GetValues<Status>().Where(bit => bit != 0 && (status & (int)bit) != 0));

static void Watch(LCCaptureDevice device)
{
    // The name is read once, when the handlers are hooked, so a later SetDeviceConfig does not
    // change what they print.
    string name = Name(device);
    device.OnExecCaptureAction += (d, time, trigger) => Console.WriteLine($"OnExecCaptureAction: {name} {(ActionTrigger)trigger} at {time:T}");
    device.OnChangeStatus += (d, status) => Console.WriteLine($"OnChangeStatus: {name} {StatusName(status)}");
    device.OnError += (d, code, parameter) => Console.WriteLine($"OnError: {name} {(ErrorCode)code} {parameter}");
    device.OnChangeConfig += (d, type) => Console.WriteLine($"OnChangeConfig: {name} {(ConfigType)type}");
    device.OnDetectedMotion += (d, time) => Console.WriteLine($"OnDetectedMotion: {name} at {time:T}");
    device.OnStartRec += d => Console.WriteLine($"OnStartRec: {name}");
    device.OnEndRec += d => Console.WriteLine($"OnEndRec: {name}");
    device.OnChangeVideoSize += (d, width, height) => Console.WriteLine($"OnChangeVideoSize: {name} {width}x{height}");
    device.OnCreatedRecFile += (d, path) => Console.WriteLine($"OnCreatedRecFile: {name} {path}");
}

static long ReadAll(IStream stream)
{
    byte[] buffer = new byte[4096];
    long total = 0;
    uint read;
    do
    {
        // Passing buffer[0] by reference lets the stream fill the array from its start. The buffer
        // is reused, so only the count is kept, and a read of 0 bytes ends the loop.
        stream.RemoteRead(out buffer[0], (uint)buffer.Length, out read);
        total += read;
    } while (read > 0);
    return total;
}

static ulong Size(IStream stream)
{
    stream.Stat(out tagSTATSTG stat, 1);
    return stat.cbSize.QuadPart;
}
