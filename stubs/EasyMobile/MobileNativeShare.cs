// Stand-in for EasyMobile 1.x native sharing (EasyMobile.MobileNativeShare): prints what would be shared.
using System;
using System.IO;
using StbImageWriteSharp;
using UnityEngine;

namespace EasyMobile
{
    public static class MobileNativeShare
    {
        const int ScreenWidth = 720, ScreenHeight = 1280;

        public static void ShareImage(string imagePath, string message, string subject = "")
        {
            if (!File.Exists(imagePath)) throw new FileNotFoundException("Nothing to share", imagePath);
            Console.WriteLine("Share " + imagePath + " " + message);
        }

        /// <summary>Nothing is drawn, so the screenshot is a PNG of blank pixels under persistentDataPath.</summary>
        public static void ShareScreenshot(string filename, string message, string subject = "")
        {
            string path = Path.Combine(Application.persistentDataPath, filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var file = File.Create(path))
                new ImageWriter().WritePng(new byte[ScreenWidth * ScreenHeight * 4], ScreenWidth, ScreenHeight, ColorComponents.RedGreenBlueAlpha, file);
            ShareImage(path, message, subject);
        }
    }
}
