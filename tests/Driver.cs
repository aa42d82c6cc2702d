using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Managers;
using Xunit;

// The screens, options and player are static: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Euchre.Tests
{
    /// <summary>
    /// The real EuchreGame, stepped with game time that the test chooses, and pressed through the
    /// keyboard that stands in for controller One.
    /// </summary>
    class TestGame : EuchreGame, IDisposable
    {
        /// <summary>
        /// Save files go to a folder of this run's own.
        /// </summary>
        public static readonly string AppData = Path.Combine(Path.GetTempPath(), "euchre-tests-" + Environment.ProcessId);

        static TestGame()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
            Directory.CreateDirectory(Path.GetDirectoryName(SaveFile));
        }

        public static string SaveFile
        {
            get { return Path.Combine(AppData, "Euchre", Environment.UserName + ".sav"); }
        }

        TimeSpan total;
        static TestGame instance;

        /// <summary>
        /// SDL under Xvfb now and then hangs when a window is torn down, and crashes when many are
        /// made, so one game serves the whole run: each test starts it afresh at the logo.
        /// </summary>
        public static TestGame Start()
        {
            File.Delete(SaveFile);
            Hold();
            if (instance == null)
            {
                instance = new TestGame();
                // Initializes the game, loads its content and shows the logo.
                instance.RunOneFrame();
            }
            else
            {
                // Fresh sounds: the exit test releases them. The songs stay loaded, since a song
                // disposed while it streams can leave its OpenAL source playing, and a new song
                // given that source fails to open.
                foreach (string sound in new[] { "Sound/Deal", "Sound/Click", "Sound/Buzz" })
                    instance.Content.UnloadAsset(sound);
                instance.Initialize();
            }
            return instance;
        }

        /// <summary>
        /// Lets each test keep its using block.
        /// </summary>
        public new void Dispose()
        {
        }

        public void Step(int milliseconds, bool draw = true)
        {
            total += TimeSpan.FromMilliseconds(milliseconds);
            GameTime gameTime = new GameTime(total, TimeSpan.FromMilliseconds(milliseconds));
            // Window events are taken and the frame presented as in the game's own loop: without
            // them Mesa hangs after a while.
            object platform = Reflect.Get<object>(this, "Platform");
            platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(platform, null);
            Update(gameTime);
            if (draw && BeginDraw())
            {
                Draw(gameTime);
                EndDraw();
            }
        }

        public void Wait(int milliseconds)
        {
            for (; milliseconds > 0; milliseconds -= 100)
                Step(100);
        }

        public static void Hold(params Keys[] keys)
        {
            typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new List<Keys>(keys) });
        }

        public void Press(params Keys[] keys)
        {
            foreach (Keys key in keys)
            {
                Hold(key);
                Step(20);
                Hold();
                Step(20);
            }
        }

        /// <summary>
        /// From the logo through Start on the start screen to the main menu, under the trial
        /// notice.
        /// </summary>
        public void PressStart()
        {
            Wait(3000);
            Press(Keys.Enter);
            Wait(2000);
        }

        /// <summary>
        /// To the main menu, the trial notice closed.
        /// </summary>
        public MainMenu SignIn()
        {
            PressStart();
            Press(Keys.A);
            return Top<MainMenu>();
        }

        public static List<Screen> Screens
        {
            get { return new List<Screen>(Reflect.Get<List<Screen>>(typeof(ScreenManager), "screens")); }
        }

        public static T Top<T>() where T : Screen
        {
            return Screens.OfType<T>().LastOrDefault();
        }
    }

    static class Reflect
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        static FieldInfo Find(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
                if (type.GetField(name, Any) != null)
                    return type.GetField(name, Any);
            throw new ArgumentException(name);
        }

        /// <summary>
        /// A field of an object, or a static one of a type.
        /// </summary>
        public static T Get<T>(object target, string name)
        {
            Type type = target as Type ?? target.GetType();
            return (T)Find(type, name).GetValue(target is Type ? null : target);
        }

        /// <summary>
        /// Sets a field; a name stands for a value of the field's enum.
        /// </summary>
        public static void Set(object target, string name, object value)
        {
            FieldInfo field = Find(target.GetType(), name);
            if (value is string && field.FieldType.IsEnum)
                value = Enum.Parse(field.FieldType, (string)value);
            field.SetValue(target, value);
        }
    }
}
