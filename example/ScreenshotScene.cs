/*
 * Adds SShot, presses the left mouse button for one frame, then reads Screenshot.png back and
 * prints its size.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>SShot on a camera: a left click captures the screen.</summary>
public class ScreenshotScene
{
    public static void Run()
    {
        Program.Add<SShot>("Screenshot Camera");
        Input.PressMouseButton(0);
        Engine.Frame(0.02f);
        byte[] png = File.ReadAllBytes("Screenshot.png");
        // A PNG stores its width and height big-endian at bytes 16–19 and 20–23, after the
        // signature and the IHDR length and type.
        Console.WriteLine($"{Path.GetFullPath("Screenshot.png")}: {png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]} x {png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]}, screen {Screen.width} x {Screen.height}");
    }
}
