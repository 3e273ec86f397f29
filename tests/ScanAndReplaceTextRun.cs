/*
 * Gives each test its own temporary copy of the built ScanAndReplaceText.exe and its config, then
 * runs that copy under mono and returns its standard output. Before a run, the test can write
 * input files, edit appSettings values, add ResetConfigFilesSection entries and set HKLM values.
 * Every process started here gets MONO_REGISTRY_PATH pointing at the folder's "registry"
 * subfolder, so values set through Registry are the ones the program reads. Dispose deletes the
 * whole folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace DevOpsTools.Tests
{
    /// <summary>
    /// A temporary working folder holding the built ScanAndReplaceText.exe and its exe.config,
    /// run under Mono with HKEY_LOCAL_MACHINE kept in the folder's "registry".
    /// </summary>
    public sealed class ScanAndReplaceTextRun : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, which makes the folder name unique
        /// for each instance.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "srt-" + Guid.NewGuid().ToString("N"));
        private readonly string _config;

        public ScanAndReplaceTextRun()
        {
            Directory.CreateDirectory(Folder);
            foreach (var name in new[] { "ScanAndReplaceText.exe", "ScanAndReplaceText.exe.config" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), Path.Combine(Folder, name));
            _config = Path.Combine(Folder, "ScanAndReplaceText.exe.config");
        }

        /// <summary>
        /// On Unix this path has no root, so Path.Combine places it under Folder. On Windows the
        /// drive letter makes the path rooted, and Combine returns it unchanged.
        /// </summary>
        public string Log => File.ReadAllText(PathOf("C:/TalraTo/Logs/SRTLog.log"));

        public string PathOf(string relativePath) => Path.Combine(Folder, relativePath);

        public string Write(string relativePath, string content)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(PathOf(relativePath)));
            File.WriteAllText(PathOf(relativePath), content);
            return relativePath;
        }

        public string Read(string relativePath) => File.ReadAllText(PathOf(relativePath));

        public void AppSetting(string key, string value)
        {
            var config = XDocument.Load(_config);
            // Single throws unless exactly one add element carries the key, so this can only
            // change keys already present in the copied config.
            config.Root.Element("appSettings").Elements("add").Single(e => (string)e.Attribute("key") == key).SetAttributeValue("value", value);
            config.Save(_config);
        }

        public void ResetConfigFilesEntry(string key, string value)
        {
            var config = XDocument.Load(_config);
            // Each call appends a new add element and leaves any existing entry with the same key
            // in place.
            config.Root.Element("ResetConfigFilesSection").Add(new XElement("add", new XAttribute("key", key), new XAttribute("value", value)));
            config.Save(_config);
        }

        /// <summary>Sets a value under HKLM through Mono's own registry, kept in this folder.</summary>
        public void Registry(string subKey, string name, string value)
        {
            var code = $"var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"{subKey}\"); k.SetValue(\"{name}\", \"{value}\"); k.Close();";
            // Any output from the csharp evaluator, such as an error message, makes this assertion
            // fail.
            Assert.Equal(string.Empty, Mono("csharp", "-e '" + code + "'"));
        }

        public string Run(string arguments) => Mono("mono", "ScanAndReplaceText.exe " + arguments);

        private string Mono(string program, string arguments)
        {
            var start = new ProcessStartInfo(program, arguments)
            {
                WorkingDirectory = Folder,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = PathOf("registry");
            using (var process = Process.Start(start))
            {
                // Standard output is read to the end before WaitForExit, so a full pipe cannot
                // block the child process while this method waits for it.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }
}
