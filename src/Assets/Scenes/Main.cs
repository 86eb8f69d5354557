// The start: hands the main scene's builder to the player of the engine stand-in, which plays the touch-screen
// commands of the file named on the command line (else of standard input) in real time.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        new Player(MainScene.Build, true).Run(input);
    }
}
