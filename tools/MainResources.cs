// Builds ZallaRo.Main.resources, the resources Main.Designer.cs reads: the main menu's image list
// (eight blank placeholder images, one per SetKeyName) and a blank window icon. The art is
// missing, so these are plain placeholders. The build compiles and runs this under Mono.
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

static class MainResources
{
	const int Size = 64;

	static void Main(string[] args)
	{
		ImageList list = new ImageList();
		list.ColorDepth = ColorDepth.Depth24Bit;
		list.ImageSize = new Size(Size, Size);
		for (int i = 0; i < 8; i++)
		{
			Bitmap b = new Bitmap(Size, Size);
			using (Graphics g = Graphics.FromImage(b))
			{
				g.Clear(Color.Khaki);
			}
			list.Images.Add(b);
		}
		// Mono's streamer, when taken from a list, leaves unset the image size and images that its
		// serializer reads.
		ImageListStreamer stream = list.ImageStream;
		Image[] images = new Image[list.Images.Count];
		for (int i = 0; i < images.Length; i++)
		{
			images[i] = list.Images[i];
		}
		typeof(ImageListStreamer).GetField("image_size", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(stream, list.ImageSize);
		typeof(ImageListStreamer).GetField("images", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(stream, images);
		using (ResourceWriter w = new ResourceWriter(args[0]))
		{
			w.AddResource("imageList1.ImageStream", stream);
			w.AddResource("$this.Icon", new Icon(new MemoryStream(BlankIcon())));
		}
	}

	/// <summary>
	/// A 16x16, 32-bit icon file whose pixels are all transparent.
	/// </summary>
	static byte[] BlankIcon()
	{
		MemoryStream s = new MemoryStream();
		BinaryWriter w = new BinaryWriter(s);
		int pixels = 16 * 16 * 4, mask = 16 * 4;
		w.Write((short)0); w.Write((short)1); w.Write((short)1);            // icon directory, one image
		w.Write((byte)16); w.Write((byte)16); w.Write((byte)0); w.Write((byte)0);
		w.Write((short)1); w.Write((short)32); w.Write(40 + pixels + mask); w.Write(22);
		w.Write(40); w.Write(16); w.Write(32); w.Write((short)1); w.Write((short)32);   // bitmap header
		w.Write(0); w.Write(pixels + mask); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
		w.Write(new byte[pixels + mask]);
		return s.ToArray();
	}
}
