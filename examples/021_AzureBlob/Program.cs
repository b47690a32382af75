using System;
using System.IO;
using System.Linq;
using App.Logging;
using CommonLogic.Objects;

namespace AzureBlobExample
{
    /// <summary>
    /// Usage: AzureBlobExample.exe PORT FILE. Against azurite's blob service on 127.0.0.1:PORT, uploads
    /// FILE into the container "example" with and without progress, lists, reads back, downloads and
    /// deletes through AzureBlobCloud, and prints what comes back.
    /// </summary>
    static class Program
    {
        // azurite's well-known development account.
        const string Account = "devstoreaccount1";
        const string Key = "Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==";

        static int Main(string[] args)
        {
            string endpoint = "http://127.0.0.1:" + args[0] + "/" + Account, file = Path.GetFullPath(args[1]), name = Path.GetFileName(file);
            long length = new FileInfo(file).Length;
            var cloud = new AzureBlobCloud();
            // connect() and addContainer stop at the code's hidden strings (emulator process name, connection strings, container name rule), so the account, client and container are set up as the tests do, and Upload's account-key requests go to azurite too.
            cloud.storageAccount = StorageAccount.Parse("DefaultEndpointsProtocol=http;AccountName=" + Account + ";AccountKey=" + Key + ";BlobEndpoint=" + endpoint);
            cloud.blobClient = BlobServiceFactory.CreateCloudBlobClient(cloud.storageAccount);
            cloud.blobClient.GetContainerReference("example").CreateIfNotExists();
            StorageRequestFactory.BlobEndpoint = endpoint;
            cloud.setLoginParameters(Account, Key);

            var up = new transferDetails { localPath = file, remotePath = "example/progress/" + name, fileLenght = length };
            cloud.UploadWithProgress(up);
            Console.WriteLine("Upload with progress to " + up.remotePath + ": " + (cloud.consoleError == "" ? "done" : cloud.consoleError));
            var blocks = new transferDetails { localPath = file, remotePath = "example/blocks/" + name, fileLenght = length };
            cloud.Upload(blocks);
            Console.WriteLine("Upload in blocks to " + blocks.remotePath + ": " + (cloud.consoleError == "" ? "done" : cloud.consoleError) + ", " + blocks.progress + "%, " + blocks.byteDone);

            Console.WriteLine("Account " + cloud.getAccount() + ", containers: " + string.Join(", ", cloud.getContainers()));
            foreach (FileDetails folder in cloud.getFileList("example/", false, true))
                Console.WriteLine("  folder " + folder.fullPath);
            foreach (FileDetails f in cloud.EnumerateFiles("example/", true, false))
                Console.WriteLine("  file " + f.fullPath + " (" + f.fileName + ", " + f.size + ")");
            FileDetails info = cloud.getFileInfo(up.remotePath);
            Console.WriteLine("Info: " + info.fileName + ", " + info.fileSize + " bytes, changed " + info.lastEdit.ToString("u") + "; exists: " + cloud.fileExists(up.remotePath) + ", example/none exists: " + cloud.fileExists("example/none"));

            // Download cuts the local folder off at its separator, a hidden string: the folder's name holds its id text.
            string copy = Path.Combine(Path.GetTempPath(), "azure-example-681990158", name);
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            var down = new transferDetails { localPath = copy, remotePath = up.remotePath, fileLenght = length, tranType = transferDetails.transferType.download };
            cloud.Download(down);
            Console.WriteLine("Download to " + copy + ": " + down.status + ", " + down.progress + "%, " + down.byteDone + ", same bytes: " + (File.Exists(copy) && File.ReadAllBytes(copy).SequenceEqual(File.ReadAllBytes(file))));

            Console.WriteLine("Delete progress/" + name + ": " + cloud.delete("progress/" + name, false) + ", exists after: " + cloud.fileExists(up.remotePath));
            Console.WriteLine("Delete container example: " + cloud.deleteContainer("example") + ", exists after: " + cloud.containerExists("example"));
            return 0;
        }
    }
}
