/*
 * Tests the FTP, FTPS and SFTP file managers that FtpClientFactory creates, run against loopback
 * servers. Settings, Connect, LocalFile and Variable come from the statically imported
 * LoopbackServers; a client from CreateClient is already connected, as the log-in test shows.
 * Tests upload small local files, then list, rename, delete, copy, resume and abort transfers and
 * compare the outcome with the local bytes. Other tests cover the FTPS certificate and SFTP
 * host-key prompts, recovery after failed queries and reconnects, and FTP-only behaviour reached
 * through the underlying RebexNetFtp component.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using DirectoryListingFormat = FileSystemUtilities.DirectoryListingFormat;
using Permissions = FileSystemUtilities.Permissions;
using FtpTransferCore;
using FtpTransferCore.FtpComponentContract.Enums;
using RebexFileManager;
using RebexFtpComponent;
using SettingsContract;
using TransferEngine.FileManager;
using Xunit;
using static FtpManagerLite.Tests.FileManagers.LoopbackServers;

namespace FtpManagerLite.Tests.FileManagers
{
    /// <summary>
    /// The FTP and SFTP file managers as FtpClientFactory hands them out, against the loopback servers.
    /// </summary>
    public class FileManagerTests
    {
        #region SFTP

        [Fact]
        public void SftpStartsInTheServersInitialDirectory()
        {
            using (var client = FtpClientFactory.Instance.CreateClient(ComponentFactory.Instance, Settings(TransferProtocol.Sftp)))
            {
                // A random name keeps this folder apart from anything already in the server's
                // initial directory.
                string folder = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
                client.CreateDirectory(folder, false);

                // Right after connecting, the working directory is the root path with exactly one
                // trailing slash, whether or not RootDirectoryPath ends in one.
                Assert.Equal(client.RootDirectoryPath.TrimEnd('/') + "/", client.CurrentWorkingDirectory);
                // A path taken from a listing must be usable as it is by DirectoryExists.
                Assert.True(client.DirectoryExists(client.GetDirectoryListing().Single(i => i.Name == folder).Path));
            }
        }

        [Fact]
        public void SftpListsEachItemsPermissions()
        {
            using (var client = Connect(TransferProtocol.Sftp))
            {
                // Offset 0 uploads from the start of the local file.
                client.UploadFile(LocalFile(5), "p.txt", 0);
                var item = client.GetDirectoryListing(DirectoryListingFormat.ExtendedListing).Single();
                // Masking with ReadWriteExecuteOwner keeps only the owner bits, so the file must
                // be readable and writable by its owner but not executable.
                Assert.Equal(Permissions.ReadWriteOwner, item.Permissions & Permissions.ReadWriteExecuteOwner);
            }
        }

        [Fact]
        public void SftpStaysUsableAfterAQueryFails()
        {
            using (var client = Connect(TransferProtocol.Sftp))
            {
                // The test user may not look into /root: the server answers each query with "Permission denied".
                Assert.Equal(DateTime.MinValue, client.GetModifiedFileTime("/root/x"));
                // IsBusy is checked after each failed query, so no failure leaves the client
                // marked busy.
                Assert.False(client.IsBusy);
                Assert.False(client.DirectoryExists("/root/x"));
                Assert.True(client.IsErrorOccurred);
                Assert.False(client.IsBusy);
                Assert.False(client.CheckIfFileExists("/root/x"));
                Assert.True(client.IsErrorOccurred);
                // A create after three failures still succeeds, so the session stays usable.
                Assert.True(client.CreateDirectory("after", false));
            }
        }

        [Fact]
        public void SftpCreatesARelativeDirectoryPath()
        {
            using (var client = Connect(TransferProtocol.Sftp))
            {
                // Both levels of the relative path are created under the working directory.
                Assert.True(client.CreateDirectoryIfNotExist("a/b"));
                Assert.True(client.DirectoryExists("a/b"));
            }
        }

        #endregion

        #region Log in

        [Theory]
        [InlineData(TransferProtocol.Ftp)]
        [InlineData(TransferProtocol.Sftp)]
        public void LogsInWithTheRightPasswordOnly(TransferProtocol protocol)
        {
            // Both clients connect as they are created; only the right password reaches Connected,
            // while the wrong one gives WrongLogin, an error and a closed connection.
            using (var good = FtpClientFactory.Instance.CreateClient(ComponentFactory.Instance, Settings(protocol)))
            using (var bad = FtpClientFactory.Instance.CreateClient(ComponentFactory.Instance, Settings(protocol, "wrong")))
            {
                Assert.Equal(ConnectionStatus.Connected, good.ConnectionStatus);
                Assert.True(good.IsConnectionOpen());
                Assert.Equal(ConnectionStatus.WrongLogin, bad.ConnectionStatus);
                Assert.True(bad.IsErrorOccurred);
                Assert.False(bad.IsConnectionOpen());
            }
        }

        #endregion

        #region Folders

        [Theory]
        [InlineData(TransferProtocol.Ftp)]
        [InlineData(TransferProtocol.Sftp)]
        public void ListsAndChangesDirectory(TransferProtocol protocol)
        {
            using (var client = Connect(protocol))
            {
                // The working directory ends with a slash, so a child's path is start plus its
                // name, as in start + "sub".
                string start = client.CurrentWorkingDirectory;
                Assert.True(client.CreateDirectory("sub", false));
                client.UploadFile(LocalFile(10), "a.txt", 0);

                var listing = client.GetDirectoryListing();
                // Names are sorted before comparing, since the listing order is not checked.
                Assert.Equal(new[] { "a.txt", "sub" }, listing.Select(i => i.Name).OrderBy(n => n));
                Assert.Equal(start + "sub", listing.Single(i => i.IsDirectory).Path);

                client.ChangeCurrentWorkingDirectory("sub");
                Assert.False(client.IsErrorOccurred);
                // Entering "sub" appends the name and a slash; MoveOneLevelUp must then restore
                // start exactly.
                Assert.Equal(start + "sub/", client.CurrentWorkingDirectory);
                Assert.Empty(client.GetDirectoryListing());

                Assert.True(client.MoveOneLevelUp());
                Assert.Equal(start, client.CurrentWorkingDirectory);
                DirectoryListingArrivedEventArgs arrived = null;
                var done = new ManualResetEventSlim();
                // The handler stores the listing and sets the event, so the test waits up to ten
                // seconds for ListDirectory's result.
                client.DirectoryListingArrived += (sender, e) => { arrived = e; done.Set(); };
                client.ListDirectory(DirectoryListingFormat.ExtendedListing);
                Assert.True(done.Wait(10000));
                // The extended listing must carry the 10-byte file's size.
                Assert.Equal(10, arrived.DirectoryListing.Single(i => !i.IsDirectory).Size);
            }
        }

        [Theory]
        [InlineData(TransferProtocol.Ftp)]
        [InlineData(TransferProtocol.Sftp)]
        public void CreatesADirectoryAndRefusesNamesAgainstTheRules(TransferProtocol protocol)
        {
            using (var client = Connect(protocol))
            {
                // Surrounding spaces are trimmed, so " new " is created as "new".
                Assert.True(client.CreateDirectory(" new ", false));
                Assert.True(client.DirectoryExists("new"));

                // A slash inside a single name is refused, and the error message quotes the name.
                Assert.False(client.CreateDirectory("a/b", false));
                Assert.Contains("a/b", client.PreviousErrorMessage);
                // CON is refused and no folder by that name appears.
                Assert.False(client.CreateDirectory("CON", false));
                Assert.False(client.DirectoryExists("CON"));
            }
        }

        [Theory]
        [InlineData(TransferProtocol.Ftp)]
        [InlineData(TransferProtocol.Sftp)]
        public void Renames(TransferProtocol protocol)
        {
            using (var client = Connect(protocol))
            {
                client.UploadFile(LocalFile(5), "old.txt", 0);
                Assert.True(client.Rename("old.txt", "new.txt", false));
                Assert.True(client.CheckIfFileExists("new.txt"));
                // The old name must be gone, so Rename moves rather than copies.
                Assert.False(client.CheckIfFileExists("old.txt"));
            }
        }

        [Theory]
        [InlineData(TransferProtocol.Ftp)]
        [InlineData(TransferProtocol.Sftp)]
        public void DeletesAFileAndANonEmptyFolder(TransferProtocol protocol)
        {
            using (var client = Connect(protocol))
            {
                client.UploadFile(LocalFile(5), "f.txt", 0);
                Assert.True(client.DeleteFile("f.txt"));
                Assert.False(client.CheckIfFileExists("f.txt"));

                client.CreateDirectory("full", false);
                client.ChangeCurrentWorkingDirectory("full");
                client.CreateDirectory("inner", false);
                client.UploadFile(LocalFile(5), "g.txt", 0);
                // "full" now holds a file and a subfolder.
                client.MoveOneLevelUp();

                // A plain delete of a non-empty folder fails and leaves it in place;
                // DeleteMode.Recursive removes it with its contents.
                Assert.False(client.DeleteDirectory("full"));
                Assert.True(client.DirectoryExists("full"));
                Assert.True(client.DeleteDirectory("full", DeleteMode.Recursive));
                Assert.DoesNotContain(client.GetDirectoryListing(), i => i.Name == "full");
            }
        }

        #endregion

        #region Transfers

        [Theory]
        [InlineData(TransferProtocol.Ftp)]
        [InlineData(TransferProtocol.Sftp)]
        public void UploadsAndDownloadsTheSameContent(TransferProtocol protocol)
        {
            using (var client = Connect(protocol))
            {
                string local = LocalFile(300000);
                // UploadFile and DownloadFile return the bytes moved, so both must report 300000,
                // and the downloaded copy must match the source byte for byte.
                Assert.Equal(300000, client.UploadFile(local, "up.bin", 0));
                string back = local + ".back";
                Assert.Equal(300000, client.DownloadFile(client.CombinePath(client.CurrentWorkingDirectory, "up.bin"), back));
                Assert.Equal(File.ReadAllBytes(local), File.ReadAllBytes(back));
            }
        }

        [Theory]
        [InlineData(TransferProtocol.Ftp)]
        [InlineData(TransferProtocol.Sftp)]
        public void ResumesFromAnOffsetAndCountsProgressFromTheFileStart(TransferProtocol protocol)
        {
            using (var client = Connect(protocol))
            {
                string local = LocalFile(1000);
                byte[] content = File.ReadAllBytes(local);
                string head = local + ".head";
                // Only the first 400 of the 1000 bytes are uploaded at first, giving the server a
                // partial file to resume.
                File.WriteAllBytes(head, content.Take(400).ToArray());
                client.UploadFile(head, "r.bin", 0);
                client.DownloadFile(client.CombinePath(client.CurrentWorkingDirectory, "r.bin"), head + ".down", 0);
                var progress = new List<TransferProgressChangedEventArgs>();
                // The progress handler is attached only after the first upload and download, so
                // only the resumed upload is recorded.
                client.TransferProgressChanged += (sender, e) => progress.Add(e);

                // Resuming at offset 400 sends the remaining 600 bytes, yet the last progress
                // event counts from the file start: 1000 total and 100 percent.
                Assert.Equal(600, client.UploadFile(local, "r.bin", 400));
                Assert.Equal(1000, progress.Last().BytesTotal);
                Assert.Equal(100, progress.Last().Percentage);

                // The local file is cut back to 400 bytes; the download at offset 400 then appends
                // bytes 400 to 999, so the result equals the original 1000.
                File.WriteAllBytes(head, content.Take(400).ToArray());
                client.DownloadFile(client.CombinePath(client.CurrentWorkingDirectory, "r.bin"), head, 400);
                Assert.Equal(content, File.ReadAllBytes(head));
            }
        }

        [Theory]
        [InlineData(TransferProtocol.Ftp)]
        [InlineData(TransferProtocol.Sftp)]
        public void CopiesWithinTheServer(TransferProtocol protocol)
        {
            using (var client = Connect(protocol))
            {
                string local = LocalFile(2000);
                string folder = client.CurrentWorkingDirectory;
                client.CreateDirectory("to", false);
                client.UploadFile(local, "c.bin", 0);

                // The copy goes from the working folder into "to" under a new name, and the source
                // file must remain.
                Assert.True(client.TransferFile(TransferFileAction.Copy, new TransferFileDetails
                {
                    Name = "c.bin", NewFileName = "copy.bin", SourceDirectory = folder, DestinationDirectory = folder + "to"
                }));

                string back = local + ".back";
                client.DownloadFile(folder + "to/copy.bin", back);
                Assert.Equal(File.ReadAllBytes(local), File.ReadAllBytes(back));
                Assert.True(client.CheckIfFileExists(folder + "c.bin"));
            }
        }

        [Theory]
        [InlineData(TransferProtocol.Ftp)]
        [InlineData(TransferProtocol.Sftp)]
        public void AbortsARunningTransfer(TransferProtocol protocol)
        {
            using (var client = Connect(protocol))
            {
                client.UploadFile(LocalFile(3000000), "big.bin", 0);
                // Abort runs on a separate thread that is joined inside the progress handler, so
                // the first progress event aborts the download while it runs.
                client.TransferProgressChanged += (sender, e) =>
                {
                    var aborter = new Thread(client.Abort);
                    aborter.Start();
                    aborter.Join();
                };

                // An aborted download returns 0 bytes, sets the Aborted state and an error, yet
                // the connection stays open.
                Assert.Equal(0, client.DownloadFile(client.CombinePath(client.CurrentWorkingDirectory, "big.bin"), Path.GetTempFileName()));
                Assert.Equal(FileManagerState.Aborted, client.CurrentState);
                Assert.True(client.IsErrorOccurred);
                Assert.True(client.IsConnectionOpen());
            }
        }

        [Theory]
        [InlineData(TransferProtocol.Ftp)]
        [InlineData(TransferProtocol.Sftp)]
        public void CopyFailsWhenTheDestinationFolderCannotBeEntered(TransferProtocol protocol)
        {
            using (var client = Connect(protocol))
            {
                string folder = client.CurrentWorkingDirectory;
                client.UploadFile(LocalFile(20), "c.bin", 0);

                // Copying into a folder that does not exist returns false and leaves no copy
                // behind in the source folder.
                Assert.False(client.TransferFile(TransferFileAction.Copy, new TransferFileDetails
                {
                    Name = "c.bin", NewFileName = "copy.bin", SourceDirectory = folder, DestinationDirectory = folder + "missing"
                }));
                Assert.False(client.CheckIfFileExists(folder + "copy.bin"));
            }
        }

        #endregion

        #region Server identity

        [Fact]
        public void FtpsExplicitUsesTlsAndAsksForTheCertificate()
        {
            var settings = Settings(TransferProtocol.Ftps);
            using (var client = FtpClientFactory.Instance.CreateClient(ComponentFactory.Instance, settings))
            {
                var commands = new List<string>();
                client.CommandSent += (sender, e) => commands.Add(e.Command);
                SslAuthenticationEventArgs asked = null;
                // Setting Cancel rejects the certificate, so OpenConnection fails after AUTH TLS
                // has been sent.
                client.ServerCertificateAuthenticationRequested += (sender, e) => { asked = e; e.Cancel = true; };

                Assert.False(client.OpenConnection(settings));
                Assert.Contains("AUTH TLS", commands);
                // The certificate subject is "CN=" followed by the host from the settings.
                Assert.Equal("CN=" + settings.Host, asked.Certificate.Subject);

                // The first handler stays attached and still sets Cancel to true; this one is
                // added after it, runs later and sets false, so the connection now opens.
                client.ServerCertificateAuthenticationRequested += (sender, e) => e.Cancel = false;
                Assert.True(client.OpenConnection(settings));
                client.GetDirectoryListing();
                Assert.False(client.IsErrorOccurred);
            }
        }

        [Fact]
        public void SftpAsksForTheHostKeyBeforeLoggingIn()
        {
            var settings = Settings(TransferProtocol.Sftp);
            // The public key file holds key type, base64 key blob and comment separated by spaces,
            // so the second field is the blob.
            string[] publicKey = File.ReadAllText(Path.Combine(Variable("TEST_SERVERS_DIR"), "ssh_host_ed25519_key.pub")).Split(' ');
            string expected;
            // The expected fingerprint is the SHA-256 of the blob in base64 with the '=' padding
            // trimmed.
            using (var sha = SHA256.Create())
                expected = Convert.ToBase64String(sha.ComputeHash(Convert.FromBase64String(publicKey[1]))).TrimEnd('=');

            using (var client = FtpClientFactory.Instance.CreateClient(ComponentFactory.Instance, settings))
            {
                // The client is already connected from creation; closing it and turning on
                // ValidateServer makes the next OpenConnection raise the host-key prompt.
                client.CloseConnection();
                client.ValidateServer = true;
                HostKeyVerificationRequestedEventArgs asked = null;
                client.HostKeyVerificationRequested += (sender, e) => { asked = e; e.Cancel = true; };

                Assert.False(client.OpenConnection(settings));
                Assert.Equal(expected, asked.Fingerprint);
                Assert.False(string.IsNullOrEmpty(asked.Cipher));
                // Cancelling the prompt gives CancelledByUser and no open connection.
                Assert.Equal(ConnectionStatus.CancelledByUser, client.ConnectionStatus);
                Assert.False(client.IsConnectionOpen());
            }
        }

        #endregion

        #region FTP only

        [Fact]
        public void FtpCreatesAMissingFolderWithoutAnError()
        {
            using (var client = Connect(TransferProtocol.Ftp))
            {
                var errors = new List<string>();
                // Only error-type log messages are collected, since creating missing folders must
                // log none.
                client.LogMessageArrived += (sender, e) => { if (e.MessageType == LogMessageType.Error) errors.Add(e.Message); };

                Assert.True(client.CreateDirectoryIfNotExist("made/inner"));
                Assert.False(client.IsErrorOccurred);
                Assert.Empty(errors);
                Assert.True(client.DirectoryExists("made/inner"));
            }
        }

        [Fact]
        public void FtpListsThePermissionsTheServerGives()
        {
            using (var client = Connect(TransferProtocol.Ftp))
            {
                client.UploadFile(LocalFile(10), "p.txt", 0);
                // Permissions are read straight from the component's own listing and compared with
                // the file manager's value as int.
                var given = ((RebexNetFtp)client.FtpComponent).GetList().Single().Permissions.GetValueOrDefault();

                var item = client.GetDirectoryListing(DirectoryListingFormat.ExtendedListing).Single();
                Assert.Equal((int)given, (int)item.Permissions);
            }
        }

        [Fact]
        public void FtpReportsADownloadThatFailsWhileConnected()
        {
            using (var client = Connect(TransferProtocol.Ftp))
            {
                client.UploadFile(LocalFile(20), "d.bin", 0);
                // The local path lies in a random folder that is never created, so the download
                // fails on the local side while the server connection stays open.
                string local = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "d.bin");

                Assert.Equal(0, client.DownloadFile(client.CurrentWorkingDirectory + "d.bin", local));
                Assert.True(client.IsErrorOccurred);
                Assert.NotEmpty(client.PreviousErrorMessage);
                Assert.True(client.IsConnectionOpen());
            }
        }

        [Fact]
        public void FtpComponentRaisesTransferProgress()
        {
            using (var client = Connect(TransferProtocol.Ftp))
            {
                // The component's own progress event is used here, and its last value must be the
                // full 1000 bytes.
                var transferred = new List<long>();
                ((RebexNetFtp)client.FtpComponent).TransferProgress += (sender, e) => transferred.Add(e.BytesTransferred);

                client.UploadFile(LocalFile(1000), "t.bin", 0);
                Assert.Equal(1000, transferred.Last());
            }
        }

        [Fact]
        public void FtpReconnectsIntoTheWorkingFolder()
        {
            using (var client = Connect(TransferProtocol.Ftp))
            {
                client.UploadFile(LocalFile(10), "w.txt", 0);
                ((RebexNetFtp)client.FtpComponent).Disconnect();

                // After the component disconnects underneath the client, listing reconnects into
                // the same working folder and still shows w.txt.
                Assert.Equal(new[] { "w.txt" }, client.GetDirectoryListing().Select(i => i.Name));
            }
        }

        [Fact]
        public void FtpsReportsAFailedConnectAndALaterCallReconnects()
        {
            var settings = Settings(TransferProtocol.Ftps);
            using (var client = FtpClientFactory.Instance.CreateClient(ComponentFactory.Instance, settings))
            {
                // reject is captured by the handler, so changing it later changes how the next
                // certificate prompt is answered.
                bool reject = true;
                client.ServerCertificateAuthenticationRequested += (sender, e) => e.Cancel = reject;
                Assert.False(client.OpenConnection(settings));
                Assert.NotEmpty(client.PreviousErrorMessage);

                // A call while disconnected tries to connect again, fails on the rejected
                // certificate and reports an error.
                client.GetDirectoryListing();
                Assert.True(client.IsErrorOccurred);
                Assert.NotEmpty(client.PreviousErrorMessage);

                reject = false;
                // With the certificate accepted, the same call now reconnects.
                client.GetDirectoryListing();
                Assert.True(client.IsConnectionOpen());

                // An explicit open with the proxy type set to Http fails; back on Automatic, the
                // next call reconnects.
                settings.ProxySetting.ConnectionType = ProxyConnectionType.Http;
                Assert.False(client.OpenConnection(settings));
                settings.ProxySetting.ConnectionType = ProxyConnectionType.Automatic;
                client.GetDirectoryListing();
                Assert.True(client.IsConnectionOpen());
            }
        }

        #endregion
    }
}
