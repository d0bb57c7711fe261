/*
 * Runs the installer's Worker.DoInstall from a temporary package folder and checks the status
 * events it raises. MakePackageFolder builds that folder with a zip holding one Setup.exe entry,
 * an executable shell script as the locale tool, and the registry uninstall key. Install makes the
 * folder the current directory for the duration of the call, restores it afterwards, and collects
 * the StatusChanged events in the order they are raised. The tests then read that sequence: which
 * component reported what, and what the last event says.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BRIVAVIK.Installer;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using Xunit;

public class WorkerTests
{
    // The package folder the installer runs from: Noah4Pkg.zip, and a locale tool that succeeds.
    static string MakePackageFolder(string password, byte[] setup)
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        // A null password writes an unencrypted archive, while a non-null one encrypts the entry,
        // which the second test depends on.
        using (var zip = new ZipOutputStream(File.Create(Path.Combine(folder, "Noah4Pkg.zip"))) { Password = password })
        {
            // The entry sits under a folder named after the version that Install passes to Worker,
            // which is where the first test later finds it under the temp directory.
            zip.PutNextEntry(new ZipEntry("Noah_4.15.1.6210/Setup.exe"));
            zip.Write(setup, 0, setup.Length);
        }
        string setLocale = Path.Combine(folder, "BRIVAVIK.Setup.Setlocale.exe");
        File.WriteAllText(setLocale, "#!/bin/sh\nexit 0\n");
        // The script runs as a program only once its execute bit is set, and waiting ensures chmod
        // has finished before the folder is used.
        Process.Start("chmod", "+x " + setLocale).WaitForExit();
        // The installer looks for older products among the machine's uninstall entries.
        Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall").Dispose();
        return folder;
    }

    static List<BRIVAVIKInstallerEventArgs> Install(string folder)
    {
        var events = new List<BRIVAVIKInstallerEventArgs>();
        var worker = new Worker("4.15.1.6210");
        worker.StatusChanged += (s, e) => events.Add(e);
        string before = Environment.CurrentDirectory;
        // Worker is given only a version string, so the test relies on it resolving the package
        // files against the current directory. The finally block restores the directory even if
        // DoInstall throws.
        Environment.CurrentDirectory = folder;
        try { worker.DoInstall(out bool canLaunchLicenseUpgrade); }
        finally { Environment.CurrentDirectory = before; }
        return events;
    }

    [Fact]
    public void UnpacksThePackageThenStopsWhenItsSetupCannotRun()
    {
        byte[] setup = { 1, 2, 3, 4 };
        var events = Install(MakePackageFolder(null, setup));
        Assert.Contains(events, e => e.Component == "Noah 4 Package" && e.StatusMessage == "Noah 4 unzipped");
        // Comparing the bytes proves the entry was unpacked unchanged into the versioned folder
        // under the temp path.
        Assert.Equal(setup, File.ReadAllBytes(Path.Combine(Path.GetTempPath(), "Noah_4.15.1.6210", "Setup.exe")));
        // The unpacked Setup.exe is no program here: the install step fails and the sequence stops.
        Assert.Equal("Error installing Noah 4", events.Last().StatusMessage);
        Assert.DoesNotContain(events, e => e.Component == "Basic Modules Install");
    }

    [Fact]
    public void RefusesAPasswordProtectedPackage()
    {
        var events = Install(MakePackageFolder("secret", new byte[] { 9 }));
        var last = events.Last();
        Assert.Equal("Error Unzipping", last.StatusMessage);
        // Error carries the exception raised while reading the encrypted entry, which is expected
        // to be SharpZipLib's ZipException.
        Assert.IsType<ZipException>(last.Error);
    }
}
