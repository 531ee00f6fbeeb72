/*
 * Builds a ball-forming scene whose only prefab is a Neucleon piece with a Rigidbody. It runs 0.5
 * s and then 0.3 s more, and prints the piece count, the first piece's forceMag, distances from
 * the centre and the first piece's speed.
 */
using System;
using UnityEngine;

/// <summary>The forming ball: a BallFormingProc with a Neucleon piece as its prefab.</summary>
public class BallScene
{
    public BallFormingProc ball;

    public BallScene()
    {
        GameObject piece = new GameObject("Neucleon");
        // The template leaves the scene list, so Frame neither ticks its Neucleon nor integrates
        // its Rigidbody.
        Engine.KeepOutOfScene(piece);
        piece.AddComponent<Rigidbody>();
        piece.AddComponent<Neucleon>();
        ball = Program.Add<BallFormingProc>("Ball");
        ball.prefabs = new[] { piece.transform };
        // Reset is sent after prefabs is assigned.
        ball.gameObject.SendMessage("Reset");
    }

    public static void Run()
    {
        BallScene s = new BallScene();
        // At the default 0.02 s step this is 25 frames, since RunFor stops once t reaches 0.5 −
        // 1e-4.
        Program.RunFor(0.5f);
        // This needs at least one piece after 0.5 s; the same transform is read again after 0.3 s
        // more.
        Transform first = s.ball.transform.GetChild(0);
        Console.WriteLine($"after 0.5 s: {s.ball.transform.childCount} pieces, forceMag {first.GetComponent<Neucleon>().forceMag}");
        Console.WriteLine($"first piece {first.localPosition.magnitude:0.00} from the centre, last {s.ball.transform.GetChild(s.ball.transform.childCount - 1).localPosition.magnitude:0.00}");
        Program.RunFor(0.3f);
        Console.WriteLine($"after 0.8 s: {s.ball.transform.childCount} pieces, first piece {first.localPosition.magnitude:0.00} from the centre, pulled in at {first.GetComponent<Rigidbody>().velocity.magnitude:0.00}");
    }
}
