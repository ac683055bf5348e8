// Starts the game at the scene named on the command line (LogoScene when none is), reads the user's commands, one a
// line, and runs the game: frames N | until SCENE [N] | click PATH | input PATH TEXT | touch X Y |
// drag X1 Y1 X2 Y2 N | key NAME | screen | quit. End of input quits.
// IngameTestScene comes after the game's own login. `--editor FOLDER` runs the editor's data tools on that folder
// instead.
using System;
using UnityEngine;

namespace GalaxyAttack.Player
{
    public static class Program
    {
        public static void Main(string[] p_Args)
        {
            if (p_Args.Length == 2 && p_Args[0] == "--editor") { EditorTools.Run(p_Args[1]); return; }
            GamePlayer.Reset();
            PlayerPrefs.KeepIn(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "GalaxyAttack", "PlayerPrefs.json"));
            string scene = p_Args.Length > 0 ? p_Args[0] : GamePlayer.FirstScene;
            if (scene != GamePlayer.TestScene) GamePlayer.Start(scene);
            else
            {
                int login = GamePlayer.StartTestScene();
                Console.WriteLine(login >= 0 ? "> LoginScene logged in, LobbyScene after " + login + " frames, then " + EngineHost.ActiveScene : "> LoginScene did not log in, scene " + EngineHost.ActiveScene);
                if (login < 0) Run("screen");
            }
            string line;
            while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (line == "quit") break;
                try
                {
                    Run(line);
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
                {
                    Console.WriteLine("> can't run '" + line + "': " + e.Message);
                }
            }
            EngineHost.Quit();
        }

        static void Run(string p_Line)
        {
            string[] words = p_Line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string rest = p_Line.Substring(words[0].Length).Trim();
            switch (words[0])
            {
                case "frames":
                    GamePlayer.Frames(int.Parse(words[1]));
                    Console.WriteLine("> frame " + Time.frameCount + ", scene " + EngineHost.ActiveScene);
                    break;
                case "until":
                    int frames = GamePlayer.Until(words[1], words.Length > 2 ? int.Parse(words[2]) : 600);
                    Console.WriteLine(frames >= 0 ? "> " + words[1] + " active after " + frames + " frames" : "> " + words[1] + " not reached, scene " + EngineHost.ActiveScene);
                    break;
                case "click":
                    Console.WriteLine(GamePlayer.Click(rest) ? "> clicked " + rest : "> no active object " + rest);
                    break;
                case "input":
                    string path = words[1];
                    string text = rest.Substring(path.Length).Trim();
                    Console.WriteLine(GamePlayer.Input(path, text) ? "> typed into " + path : "> no active input " + path);
                    break;
                case "touch":
                    GamePlayer.Touch(float.Parse(words[1]), float.Parse(words[2]));
                    break;
                case "drag":
                    GamePlayer.Drag(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]), int.Parse(words[5]));
                    break;
                case "key":
                    GamePlayer.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                    break;
                case "screen":
                    Console.WriteLine("> screen of " + EngineHost.ActiveScene + " at frame " + Time.frameCount);
                    foreach (string widget in GamePlayer.Screen()) Console.WriteLine(widget);
                    break;
                default:
                    Console.WriteLine("> unknown command " + words[0]);
                    break;
            }
        }
    }
}
