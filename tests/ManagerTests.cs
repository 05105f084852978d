/*
 * Tests build CaptureManager objects over a settings file in a new temporary directory, and
 * NewManager wires the four manager events into one shared log. When a test builds two managers,
 * both write to that log, so the expected list also checks the order between them. Device handlers
 * log each device's DeviceConfig, which shows which device an event concerns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LCCoreLib;
using Stubs;

namespace Tests
{
    /// <summary>The device list, saving it, and loading it in a new manager.</summary>
    public class ManagerTests
    {
        /// <summary>
        /// The file does not exist before the first Initialize, yet OnLoad is still expected.
        /// </summary>
        private readonly string settings = Path.Combine(Directory.CreateTempSubdirectory().FullName, "devices.xml");
        private readonly List<string> log = new List<string>();

        private LCCaptureManager NewManager()
        {
            LCCaptureManager manager = new CaptureManager(settings);
            manager.OnLoad += () => log.Add("OnLoad");
            manager.OnSave += () => log.Add("OnSave");
            manager.OnAddDevice += device => log.Add("OnAddDevice " + ((LCCaptureDevice)device).GetDeviceConfig());
            manager.OnDelDevice += (index, device) => log.Add($"OnDelDevice {index} {((LCCaptureDevice)device).GetDeviceConfig()}");
            return manager;
        }

        [Fact]
        public void AddedAndDeletedDevicesReachTheHandlers()
        {
            LCCaptureManager manager = NewManager();
            manager.Initialize();
            manager.AddDevice(DeviceTests.DeviceXml("<Camera Name='A' />"));
            manager.AddDevice2(DeviceTests.DeviceXml("<Camera Name='B' />"), out LCCaptureDevice second);
            // Recording starts after the add, so statuses holds only what happens to the second
            // device from here on.
            var statuses = DeviceTests.Record(second);

            Assert.Same(second, manager.GetDevice(1));
            manager.DelDevice(1);

            Assert.Equal(new[] { "OnLoad", "OnAddDevice <Camera Name='A' />", "OnAddDevice <Camera Name='B' />", "OnDelDevice 1 <Camera Name='B' />" }, log);
            // Deleting the device must give it one status 0 event; OnDelDevice reports index 1
            // from before the removal, and afterwards only index 0 is left.
            Assert.Equal(new[] { "OnChangeStatus 0" }, statuses);
            Assert.Throws<ArgumentOutOfRangeException>(() => manager.GetDevice(1));
        }

        [Fact]
        public void SavedDevicesComeBackInANewManager()
        {
            LCCaptureManager manager = NewManager();
            manager.Initialize();
            manager.AddDevice2(DeviceTests.DeviceXml("<Camera Name='A' />"), out LCCaptureDevice device);
            device.SetRecConfig("<Recording Codec='MJPEG' />");
            manager.Save();
            // Connecting before Record keeps Connecting and Active out of statuses, so only the
            // status 0 from Uninitialize shows.
            device.Connect();
            var statuses = DeviceTests.Record(device);
            manager.Uninitialize();

            LCCaptureManager restored = NewManager();
            restored.Initialize();

            // Uninitialize raises no OnSave, and loading in the restored manager raises OnLoad but
            // no OnAddDevice.
            Assert.Equal(new[] { "OnLoad", "OnAddDevice <Camera Name='A' />", "OnSave", "OnLoad" }, log);
            Assert.Equal(new[] { "OnChangeStatus 0" }, statuses);
            Assert.Throws<ArgumentOutOfRangeException>(() => manager.GetDevice(0));
            // The restored device carries the recording config set before Save, and it is the only
            // device loaded.
            Assert.Equal("<Recording Codec='MJPEG' />", restored.GetDevice(0).GetRecConfig());
            Assert.Throws<ArgumentOutOfRangeException>(() => restored.GetDevice(1));
        }
    }
}
