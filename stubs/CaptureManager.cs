/*
 * Stand-in for the native capture engine's manager, which this machine lacks: it keeps the list of
 * stand-in devices, saves their settings to a file and loads them again, and raises the manager
 * events through its connection point, so that they reach the handlers through the project's
 * provider and sink helpers. Its dialogs are not rebuilt: they return as if cancelled.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using LCCoreLib;

namespace Stubs
{
    public sealed class CaptureManager : ConnectionPoint<_ILCCaptureManagerEvents>, LCCaptureManager
    {
        private readonly string settingsPath;
        private readonly List<LCCaptureDevice> devices = new List<LCCaptureDevice>();
        private _ILCCaptureManagerEvents_Event events;

        /// <param name="settingsPath">The file that Save writes and Initialize loads.</param>
        public CaptureManager(string settingsPath)
        {
            this.settingsPath = settingsPath;
        }

        private _ILCCaptureManagerEvents_Event Events => events ??= ComEvents.CreateProvider<_ILCCaptureManagerEvents_Event>(this);

        public void AddDevice(string XML) => AddDevice2(XML, out _);

        public void AddDevice2(string XML, out LCCaptureDevice ppDevice)
        {
            LCCaptureDevice device = new CaptureDevice();
            device.InitializeFromXML(XML);
            lock (devices)
                devices.Add(device);
            Raise(sink => sink.OnAddDevice(device));
            ppDevice = device;
        }

        public LCCaptureDevice GetDevice(int Index)
        {
            lock (devices)
                return devices[Index];
        }

        public void DelDevice(int Index)
        {
            LCCaptureDevice device = GetDevice(Index);
            device.Disconnect();
            lock (devices)
                devices.RemoveAt(Index);
            Raise(sink => sink.OnDelDevice(Index, device));
        }

        public void Save()
        {
            lock (devices)
                new XElement("Devices", devices.Select(device => XElement.Parse(device.SaveToXML()))).Save(settingsPath);
            Raise(sink => sink.OnSave());
        }

        public void LockDeviceArray() => Monitor.Enter(devices);

        public void UnlockDeviceArray() => Monitor.Exit(devices);

        public void Initialize()
        {
            if (File.Exists(settingsPath))
            {
                foreach (XElement saved in XElement.Load(settingsPath).Elements())
                {
                    LCCaptureDevice device = new CaptureDevice();
                    device.InitializeFromXML(saved.ToString());
                    lock (devices)
                        devices.Add(device);
                }
            }
            Raise(sink => sink.OnLoad());
        }

        public void Uninitialize()
        {
            lock (devices)
            {
                foreach (LCCaptureDevice device in devices)
                    device.Disconnect();
                devices.Clear();
            }
        }

        public void ShowAddNewDeviceDialog(int hParentWnd)
        {
        }

        public void ShowSystemSettingDialog(int hParentWnd)
        {
        }

        public event _ILCCaptureManagerEvents_OnAddDeviceEventHandler OnAddDevice
        {
            add { Events.OnAddDevice += value; }
            remove { Events.OnAddDevice -= value; }
        }

        public event _ILCCaptureManagerEvents_OnDelDeviceEventHandler OnDelDevice
        {
            add { Events.OnDelDevice += value; }
            remove { Events.OnDelDevice -= value; }
        }

        public event _ILCCaptureManagerEvents_OnLoadEventHandler OnLoad
        {
            add { Events.OnLoad += value; }
            remove { Events.OnLoad -= value; }
        }

        public event _ILCCaptureManagerEvents_OnSaveEventHandler OnSave
        {
            add { Events.OnSave += value; }
            remove { Events.OnSave -= value; }
        }
    }
}
