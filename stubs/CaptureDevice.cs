/*
 * Stand-in for the native engine's capture device (a network camera), which this machine lacks:
 * it keeps the device's settings, its status bits, and raises the device events through its
 * connection point, so that they reach the handlers through the project's provider and sink
 * helpers. It records into an empty placeholder file and hands out blank frames and silent audio.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using LCCoreLib;

namespace Stubs
{
    public sealed class CaptureDevice : ConnectionPoint<_ILCCaptureDeviceEvents>, LCCaptureDevice
    {
        private const int Width = 640, Height = 480;
        private const int BitsPerSample = 16, Channels = 1, SamplesPerSec = 8000;

        private readonly Dictionary<ConfigType, string> configs = new Dictionary<ConfigType, string>();
        private readonly object previewMap = new object();
        private _ILCCaptureDeviceEvents_Event events;
        private Status status = Status.NoConnect;
        private int rotation;

        /// <summary>The sensor's reading, set by whoever plays the camera.</summary>
        public float SensorValue { get; set; }

        public bool InvertedVertically { get; private set; }

        public bool InvertedHorizontally { get; private set; }

        public bool AudioOutputEnabled { get; private set; }

        private _ILCCaptureDeviceEvents_Event Events => events ??= ComEvents.CreateProvider<_ILCCaptureDeviceEvents_Event>(this);

        private bool Swapped => rotation % 180 != 0;

        /// <summary>The camera sees motion: while monitoring, announces it and runs the motion action.</summary>
        public void DetectMotion()
        {
            if (!status.HasFlag(Status.Monitoring))
                return;
            DateTime now = DateTime.Now;
            Raise(sink => sink.OnDetectedMotion(this, now));
            Raise(sink => sink.OnExecCaptureAction(this, now, (int)ActionTrigger.MotionTrigger));
        }

        public void InitializeFromXML(string XML)
        {
            XElement device = XElement.Parse(XML);
            configs.Clear();
            foreach (XElement config in device.Elements())
                configs[Enum.Parse<ConfigType>(config.Name.LocalName)] = config.Value;
        }

        public string SaveToXML() =>
            new XElement("Device", configs.Select(config => new XElement(config.Key.ToString(), config.Value))).ToString();

        public void LockPreviewMap(uint TimeoutMS)
        {
            if (!Monitor.TryEnter(previewMap, (int)TimeoutMS))
                throw new TimeoutException("The preview map stays locked.");
        }

        public void UnlockPreviewMap() => Monitor.Exit(previewMap);

        public void StartRec(string bstrOutDir, string bstrRecName)
        {
            if (string.IsNullOrEmpty(bstrOutDir) || string.IsNullOrEmpty(bstrRecName))
            {
                RaiseError(ErrorCode.CaptureActionRecErrorInvalidArgument);
                return;
            }
            try
            {
                Directory.CreateDirectory(bstrOutDir);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                RaiseError(ErrorCode.CaptureActionRecErrorCreateDirectoryFailed);
                return;
            }
            if (!status.HasFlag(Status.Active))
            {
                RaiseError(ErrorCode.CaptureActionRecErrorStartRecFailed);
                return;
            }
            string path = Path.Combine(bstrOutDir, bstrRecName);
            File.Create(path).Dispose();
            status |= Status.Recording;
            Raise(sink => sink.OnStartRec(this));
            Raise(sink => sink.OnCreatedRecFile(this, path));
            RaiseStatus();
        }

        public void StopRec()
        {
            status &= ~Status.Recording;
            Raise(sink => sink.OnEndRec(this));
            RaiseStatus();
        }

        public IStream SnapShot() => new ByteStream(new byte[Width * Height * 3]);

        public void StartMonitoring()
        {
            status |= Status.Monitoring;
            RaiseStatus();
        }

        public void StopMonitoring()
        {
            status &= ~Status.Monitoring;
            RaiseStatus();
        }

        public void Connect()
        {
            status = Status.Connecting;
            RaiseStatus();
            status = Status.Active;
            RaiseStatus();
        }

        public void Disconnect()
        {
            if (status.HasFlag(Status.Recording))
                Raise(sink => sink.OnEndRec(this));
            status = Status.NoConnect;
            RaiseStatus();
        }

        public void SetDeviceConfig(string XML) => SetConfig(ConfigType.DeviceConfig, XML);

        public string GetDeviceConfig() => GetConfig(ConfigType.DeviceConfig);

        public void SetRecConfig(string XML) => SetConfig(ConfigType.RecordingConfig, XML);

        public string GetRecConfig() => GetConfig(ConfigType.RecordingConfig);

        public void SetMonitoringConfig(string XML) => SetConfig(ConfigType.MotionConfig, XML);

        public string GetMonitoringConfig() => GetConfig(ConfigType.MotionConfig);

        public void SetTimerConfig(string XML) => SetConfig(ConfigType.TimerConfig, XML);

        public string GetTimerConfig() => GetConfig(ConfigType.TimerConfig);

        public void SetManualConfig(string XML) => SetConfig(ConfigType.ManualConfig, XML);

        public string GetManualConfig() => GetConfig(ConfigType.ManualConfig);

        public void DoCaptureAction(int Trigger) => Raise(sink => sink.OnExecCaptureAction(this, DateTime.Now, Trigger));

        public void DoCaptureActionByXML(string XML)
        {
            XElement.Parse(XML);
            DoCaptureAction((int)ActionTrigger.ManualTrigger);
        }

        public void SetBroadcastConfig(string XML) => SetConfig(ConfigType.BroadcastConfig, XML);

        public string GetBroadcastConfig() => GetConfig(ConfigType.BroadcastConfig);

        public void SetDeviceConnectionConfig(string XML) => SetConfig(ConfigType.DeviceConnectionConfig, XML);

        public string GetDeviceConnectionConfig() => GetConfig(ConfigType.DeviceConnectionConfig);

        /// <summary>One 20 ms frame of silence.</summary>
        public IStream GetCurrentAudioFrame() => new ByteStream(new byte[SamplesPerSec / 50 * Channels * BitsPerSample / 8]);

        public void GetAudioStreamInfo(out int BitsPerSample, out int Channels, out int SamplesPerSec)
        {
            BitsPerSample = CaptureDevice.BitsPerSample;
            Channels = CaptureDevice.Channels;
            SamplesPerSec = CaptureDevice.SamplesPerSec;
        }

        public void InvertVideo(bool v, bool h)
        {
            InvertedVertically = v;
            InvertedHorizontally = h;
        }

        public void EnableAudioOutput(bool newVal) => AudioOutputEnabled = newVal;

        public void RotateVideo(int newVal)
        {
            bool wasSwapped = Swapped;
            rotation = newVal;
            if (Swapped != wasSwapped)
                Raise(sink => sink.OnChangeVideoSize(this, Swapped ? Height : Width, Swapped ? Width : Height));
        }

        public float GetCurrentSensorVal() => SensorValue;

        /// <summary>The engine's native dialog is not rebuilt: it returns as if cancelled.</summary>
        public void ShowSettingDialog(int hParentWnd)
        {
        }

        /// <summary>A blank frame, as raw bytes.</summary>
        public object GetCurrentPreviewImage() => new byte[Width * Height * 3];

        private void SetConfig(ConfigType type, string xml)
        {
            configs[type] = xml;
            Raise(sink => sink.OnChangeConfig(this, (int)type));
        }

        private string GetConfig(ConfigType type) => configs.GetValueOrDefault(type, "");

        private void RaiseStatus() => Raise(sink => sink.OnChangeStatus(this, (int)status));

        private void RaiseError(ErrorCode code) => Raise(sink => sink.OnError(this, (int)code, 0));

        public event _ILCCaptureDeviceEvents_OnExecCaptureActionEventHandler OnExecCaptureAction
        {
            add { Events.OnExecCaptureAction += value; }
            remove { Events.OnExecCaptureAction -= value; }
        }

        public event _ILCCaptureDeviceEvents_OnChangeStatusEventHandler OnChangeStatus
        {
            add { Events.OnChangeStatus += value; }
            remove { Events.OnChangeStatus -= value; }
        }

        public event _ILCCaptureDeviceEvents_OnErrorEventHandler OnError
        {
            add { Events.OnError += value; }
            remove { Events.OnError -= value; }
        }

        public event _ILCCaptureDeviceEvents_OnChangeConfigEventHandler OnChangeConfig
        {
            add { Events.OnChangeConfig += value; }
            remove { Events.OnChangeConfig -= value; }
        }

        public event _ILCCaptureDeviceEvents_OnDetectedMotionEventHandler OnDetectedMotion
        {
            add { Events.OnDetectedMotion += value; }
            remove { Events.OnDetectedMotion -= value; }
        }

        public event _ILCCaptureDeviceEvents_OnStartRecEventHandler OnStartRec
        {
            add { Events.OnStartRec += value; }
            remove { Events.OnStartRec -= value; }
        }

        public event _ILCCaptureDeviceEvents_OnEndRecEventHandler OnEndRec
        {
            add { Events.OnEndRec += value; }
            remove { Events.OnEndRec -= value; }
        }

        public event _ILCCaptureDeviceEvents_OnChangeVideoSizeEventHandler OnChangeVideoSize
        {
            add { Events.OnChangeVideoSize += value; }
            remove { Events.OnChangeVideoSize -= value; }
        }

        public event _ILCCaptureDeviceEvents_OnCreatedRecFileEventHandler OnCreatedRecFile
        {
            add { Events.OnCreatedRecFile += value; }
            remove { Events.OnCreatedRecFile -= value; }
        }
    }
}
