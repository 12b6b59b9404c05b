using System.IO;
using game;
using UnityEngine;
using Xunit;

// The engine is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    /// <summary>
    /// Each test starts on an empty engine and a new profile folder.
    /// </summary>
    public abstract class EngineTest
    {
        protected EngineTest()
        {
            Engine.Clear();
            string folder = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            Application.persistentDataPath = folder;
            GameController.isGamePlayCheats = false;
            GameController.isMapCheats = false;
            GameController.Current_level_number = 0;
        }
    }
}

namespace tests
{
    /// <summary>
    /// Level tests open the example's level scene; objects that a test adds join it before its
    /// first frame.
    /// </summary>
    public abstract class LevelTest : EngineTest
    {
        protected static void openLevel(int level)
        {
            Engine.Clear();
            GameController.Current_level_number = level;
            example.Scenes.build("Level_" + level);
        }

        protected static T find<T>(string name)
        {
            return example.Scenes.find(name).GetComponent<T>();
        }

        protected static CUniversalObject levelObject(string name, string stage, float work_time)
        {
            CUniversalObject made = new GameObject(name).AddComponent<CUniversalObject>();
            made.config.stages.Add(new Stage { name = stage, WorkTime = work_time });
            return made;
        }

        protected static void runUntil(System.Func<bool> done)
        {
            for (int frame = 0; frame < 5000 && !done(); ++frame)
                Engine.RunFrame();
            Assert.True(done());
        }
    }
}
