using System;
using System.IO;
using ConfigDbNs;
using Microsoft.Win32;
using SystemInterop;
using Xunit;

namespace BomCalculator.Tests
{
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// A fresh key name per test keeps runs apart; Dispose deletes it even when an assert
        /// fails.
        /// </summary>
        private readonly string _name = "Tests" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            SystemApi.DeleteRegistryKey(_name);
        }

        [Fact]
        public void RegistryValuesAreStoredListedAndDeleted()
        {
            SystemApi.SetRegistryValue(_name, "Text", "abc");
            SystemApi.SetRegistryValue(_name, "Number", 42);
            SystemApi.SetRegistryValueWithKind(_name, "Lines", new[] { "a", "b" }, RegistryValueKind.MultiString);
            // The backslash makes "sub" a subkey of the test's key.
            SystemApi.SetRegistryValue(_name + @"\sub", "Text", "x");

            Assert.Equal("abc", SystemApi.GetRegistryString(_name, "Text"));
            Assert.Equal(42, SystemApi.GetRegistryInt(_name, "Number"));
            Assert.Equal(new[] { "a", "b" }, SystemApi.ReadRegistryValue(_name, "Lines"));
            // Value names come in no guaranteed order, so they are sorted in place first.
            Assert.Equal(new[] { "Lines", "Number", "Text" }, Sorted(SystemApi.ListRegistryValueNames(_name)));
            Assert.Equal(new[] { "sub" }, SystemApi.ListRegistrySubKeys(_name));

            SystemApi.DeleteRegistryValue(_name, "Text");
            Assert.Null(SystemApi.GetRegistryString(_name, "Text"));
            SystemApi.DeleteRegistryKey(_name);
            Assert.False(SystemApi.RegistryKeyExists(_name));
        }

        [Fact]
        public void MissingKeysAndValuesReadAsNothing()
        {
            Assert.False(SystemApi.RegistryKeyExists(_name));
            Assert.Null(SystemApi.ReadRegistryValue(_name, "Text"));
            // A missing number reads as 0, not null.
            Assert.Equal(0, SystemApi.GetRegistryInt(_name, "Number"));
            Assert.Empty(SystemApi.ListRegistryValueNames(_name));
            Assert.Empty(SystemApi.ListRegistrySubKeys(_name));
            SystemApi.DeleteRegistryValue(_name, "Text");
            // Deleting a missing value must not create the key.
            Assert.False(SystemApi.RegistryKeyExists(_name));
        }

        [Fact]
        public void StoringNullDeletesTheValue()
        {
            SystemApi.StoreRegistryValue(_name, "Text", "abc");
            Assert.Equal("abc", SystemApi.GetRegistryString(_name, "Text"));
            SystemApi.StoreRegistryValue(_name, "Text", null);
            // Storing null removes the value instead of keeping an empty one.
            Assert.Empty(SystemApi.ListRegistryValueNames(_name));
        }

        [Fact]
        public void ConfigValuesSurviveAReopen()
        {
            string file = Path.Combine(Path.GetTempPath(), _name, "Config.xml");
            // Each ConfigDb is opened afresh, so the values must reach the file; LocalMachine and
            // CurrentUser keep separate values for the same name.
            new ConfigDb(file).SetValue(ConfigDbKey.LocalMachine, "Printing", "Queues", new[] { "A", "B" });
            new ConfigDb(file).SetValue(ConfigDbKey.CurrentUser, "Printing", "Queues", "C");

            Assert.Equal(new[] { "A", "B" }, new ConfigDb(file).GetValue(ConfigDbKey.LocalMachine, "Printing", "Queues"));
            Assert.Equal("C", new ConfigDb(file).GetValue(ConfigDbKey.CurrentUser, "Printing", "Queues"));
            Directory.Delete(Path.GetDirectoryName(file), true);
        }

        [Fact]
        public void TryReadSettingReadsACurrentUserString()
        {
            string value;
            Assert.False(SystemApi.TryReadSetting(_name, "Printer", out value));
            SystemApi.GetConfigDb().SetValue(ConfigDbKey.CurrentUser, _name, "Printer", "Office");
            Assert.True(SystemApi.TryReadSetting(_name, "Printer", out value));
            Assert.Equal("Office", value);
            // Stores null afterwards to undo the setting in the config GetConfigDb returns.
            SystemApi.GetConfigDb().SetValue(ConfigDbKey.CurrentUser, _name, "Printer", null);
        }

        private static string[] Sorted(string[] names)
        {
            Array.Sort(names);
            return names;
        }
    }
}
