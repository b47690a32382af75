// Writes blank placeholder resources for the images the project's files ask for (the real
// images and .resx files are not shipped):
// - AppResources.resources: one blank 16x16 bitmap under each resource name that
//   src/AppResources.Designer.cs asks for;
// - <Form>.resources: a blank image list under the name each form's InitializeComponent reads.
// Build and run under Mono: mcs -r:System.Drawing -r:System.Windows.Forms MakePlaceholders.cs && mono MakePlaceholders.exe
using System.Drawing;
using System.IO;
using System.Resources;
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
            Match form = Regex.Match(File.ReadAllText(source), @"ComponentResourceManager\(typeof\((\w+)\)\)");
            if (!form.Success)
            {
                continue;
            }
            using (ResourceWriter writer = new ResourceWriter(form.Groups[1].Value + ".resources"))
            {
                foreach (Match m in Regex.Matches(File.ReadAllText(source), @"resources\.GetObject\(""([^""]+)""\)"))
                {
                    ImageList images = new ImageList();
                    images.Images.Add(new Bitmap(16, 16));
                    images.Handle.ToString();
                    writer.AddResource(m.Groups[1].Value, images.ImageStream);
                }
            }
        }
    }
}
