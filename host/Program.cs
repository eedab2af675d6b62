// The start: fills the scene table, loads _Login and runs the frame loop in real time. The log goes to the console;
// after a frame that changed the shown UI, the UI is printed as text. Lines typed on standard input are input:
//   click <object name or path>   NGUI's click on that object (<name>#n: the n-th shown object of that name)
//   type <object name or path> <text>   text typed into an input
//   drag <object name or path> <dx> <dy>   NGUI's press, drag and release on that object (a list scrolls by dx, dy)
//   hold <object name or path> <seconds>   NGUI's press held that long on that object, then released
//   key escape                    the back key
//   wait <seconds>                hold the following lines that long (for piped input)
//   ui                            print the shown UI again
//   quit                          end
// Settings: GAME_WEB_SERVICE_ROOT (default http://127.0.0.1:18080/), GAME_SERVER_HOST / GAME_SERVER_PORT
// (default 127.0.0.1 / 17401), read by the game's GameConfig.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
        }) { IsBackground = true, Name = "stdin" }.Start();

        GameHost.Setup();
        GameHost.Start();

        const float frame = 1f / 60f;
        var clock = Stopwatch.StartNew();
        double last = 0, holdUntil = 0;
        while (!PlayerLoopHost.QuitRequested)
        {
            while (clock.Elapsed.TotalSeconds >= holdUntil && lines.TryTake(out string line))
                holdUntil = Command(line.Trim(), clock.Elapsed.TotalSeconds, holdUntil);

            double now = clock.Elapsed.TotalSeconds;
            PlayerLoopHost.RunFrame(Math.Min((float)(now - last), Time.maximumDeltaTime));
            last = now;
            string screen = GameHost.ScreenIfChanged();
            if (screen != null) Console.WriteLine(screen);

            double rest = frame - (clock.Elapsed.TotalSeconds - now);
            if (rest > 0) Thread.Sleep((int)(rest * 1000));
        }
        PlayerLoopHost.RunFrame(frame);
        Environment.Exit(0);
        return 0;
    }

    static double Command(string line, double now, double holdUntil)
    {
        if (line.Length == 0) return holdUntil;
        int sp = line.IndexOf(' ');
        string verb = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        switch (verb)
        {
            case "click": GameHost.Click(rest); break;
            case "type":
                int s2 = rest.IndexOf(' ');
                if (s2 < 0) Console.WriteLine("usage: type <object> <text>");
                else GameHost.TypeText(rest.Substring(0, s2), rest.Substring(s2 + 1));
                break;
            case "drag":
                string[] d = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (d.Length == 3 && float.TryParse(d[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float dx)
                    && float.TryParse(d[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float dy))
                    GameHost.Drag(d[0], dx, dy);
                else Console.WriteLine("usage: drag <object> <dx> <dy>");
                break;
            case "hold":
                string[] h = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (h.Length == 2 && float.TryParse(h[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float held))
                    GameHost.Hold(h[0], held);
                else Console.WriteLine("usage: hold <object> <seconds>");
                break;
            case "key":
                if (Enum.TryParse(rest, true, out KeyCode key)) GameHost.Key(key);
                else Console.WriteLine("unknown key " + rest);
                break;
            case "wait":
                if (double.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double sec)) return now + sec;
                Console.WriteLine("usage: wait <seconds>");
                break;
            case "ui": Console.WriteLine(string.Join("\n", GameHost.ScreenLines())); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("commands: click <object>, type <object> <text>, drag <object> <dx> <dy>, hold <object> <seconds>, key escape, wait <seconds>, ui, quit"); break;
        }
        return holdUntil;
    }
}
