// Stand-in for the Unity player: loads the scene `home`, then runs the placeholder-language
// commands read on standard input, one a line, and prints what the engine does. Consecutive `new`
// lines are run together, when the next command (or the end of input) comes.
using System;
using System.IO;
using System.Text;
using UnityEngine;

static class Player
{
    static void Main()
    {
        if (Environment.GetEnvironmentVariable("UNITY_URL_MAP") == null)
            Environment.SetEnvironmentVariable("UNITY_URL_MAP",
                "http://203.0.113.10/=file://" + Path.Combine(Host.RootPath, "stubs", "moregames") + "/");
        Console.OutputEncoding = Encoding.UTF8;
        Host.Reset();
        Host.Run("load home");
        var batch = new StringBuilder();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.TrimStart().StartsWith("new ")) { batch.AppendLine(line); continue; }
            Host.Run(batch + line);
            batch.Clear();
        }
        if (batch.Length > 0) Host.Run(batch.ToString());
    }
}
