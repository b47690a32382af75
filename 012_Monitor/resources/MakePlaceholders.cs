// Writes blank placeholder resources for the images the project's files ask for (the real
// images and .resx files are not shipped):
// - AppResources.resources: one blank 16x16 bitmap under each resource name that
//   src/AppResources.Designer.cs asks for;
// - <Form>.resources: for each image list a form's InitializeComponent loads, an image stream of
//   as many blank 16x16 images as the form names.
// Build and run under Mono: mcs -r:System.Drawing -r:System.Windows.Forms MakePlaceholders.cs && mono MakePlaceholders.exe
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Windows.Forms;

static class MakePlaceholders
{
    static void Main()
    {
        string designer = File.ReadAllText("../src/AppResources.Designer.cs");
        using (ResourceWriter writer = new ResourceWriter("AppResources.resources"))
        {
            foreach (Match m in Regex.Matches(designer, @"GetObject\(StringResources\.bpr\((-?\d+)\)"))
            {
                writer.AddResource(m.Groups[1].Value, new Bitmap(16, 16));
            }
        }
        foreach (string source in Directory.GetFiles("../src", "*.cs"))
        {
            string code = File.ReadAllText(source);
            Match form = Regex.Match(code, @"ComponentResourceManager\(typeof\((\w+)\)\)");
            if (!form.Success)
            {
                continue;
            }
            using (ResourceWriter writer = new ResourceWriter(form.Groups[1].Value + ".resources"))
            {
                foreach (Match m in Regex.Matches(code, @"resources\.GetObject\(""([^""]+)""\)"))
                {
                    int count = 1;
                    string list = m.Groups[1].Value.Replace(".ImageStream", string.Empty);
                    foreach (Match key in Regex.Matches(code, Regex.Escape(list) + @"\.Images\.SetKeyName\((\d+)"))
                    {
                        count = Math.Max(count, int.Parse(key.Groups[1].Value) + 1);
                    }
                    MemoryStream serialized = new MemoryStream();
                    new BinaryFormatter().Serialize(serialized, new BlankImageStream(count));
                    writer.AddResourceData(m.Groups[1].Value, typeof(ImageListStreamer).AssemblyQualifiedName, serialized.ToArray());
                }
            }
        }
    }
}

/// <summary>
/// Serializes as an ImageListStreamer of blank images, in the stream format ImageListStreamer reads
/// ("MSFt", then run-length pairs of the image list header and its image and mask bitmaps).
/// </summary>
[Serializable]
class BlankImageStream : ISerializable
{
    private readonly int count;

    public BlankImageStream(int count)
    {
        this.count = count;
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.SetType(typeof(ImageListStreamer));
        MemoryStream raw = new MemoryStream();
        BinaryWriter header = new BinaryWriter(raw);
        header.Write(new byte[] { 77, 83, 70, 116, 73, 76, 3, 0 });
        header.Write((ushort)count);
        header.Write((ushort)count);
        header.Write((ushort)4);
        header.Write((ushort)16);
        header.Write((ushort)16);
        header.Write(0xFFFFFFFF);
        header.Write((ushort)0x1009);
        for (int i = 0; i < 4; i++)
        {
            header.Write((short)-1);
        }
        int rows = (count + 3) / 4;
        for (int i = 0; i < 2; i++)
        {
            using (Bitmap bitmap = new Bitmap(64, rows * 16, PixelFormat.Format24bppRgb))
            {
                bitmap.Save(raw, ImageFormat.Bmp);
            }
        }
        byte[] plain = raw.ToArray();
        MemoryStream encoded = new MemoryStream();
        encoded.Write(plain, 0, 4);
        for (int i = 4; i < plain.Length;)
        {
            int run = 1;
            while (i + run < plain.Length && run < 255 && plain[i + run] == plain[i])
            {
                run++;
            }
            encoded.WriteByte((byte)run);
            encoded.WriteByte(plain[i]);
            i += run;
        }
        encoded.Write(new byte[4], 0, 4);
        info.AddValue("Data", encoded.ToArray(), typeof(byte[]));
    }
}
