/*
 * Opens TryAfmForm, clicks its download-and-try button and checks that this click added exactly
 * one download request, for Products.Afm.
 */
using System.Linq;
using System.Windows.Forms;
using DSUtilities.Downloader;
using Xunit;
using static FtpManagerLite.Tests.Dialogs.DialogRunner;

namespace FtpManagerLite.Tests.Dialogs
{
    public class TryAfmDialogTests
    {
        [Fact]
        public void DownloadAndTryStartsTheProductDownload()
        {
            // Requests made before this test are counted first, so only the ones added by this
            // click are compared.
            int requestsBefore = DownloadHelper.RequestedProducts.Count;

            using (var form = new TryAfmForm())
            {
                Assert.Equal(DialogResult.OK, ShowDialog(form, () => Click(form, "btnDownloadAndTry")));
            }

            Assert.Equal(new[] { Products.Afm }, DownloadHelper.RequestedProducts.Skip(requestsBefore).ToArray());
        }
    }
}
