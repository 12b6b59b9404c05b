/*
 * Builds a level scene in code: a camera, a Level root with the config and level controllers, a
 * Units root with the unit controller and sound clips, a five-point road, a field and a mill with
 * one stage each, a worker template handed to the mill's AddWorker, and three heroes. Objects that
 * Scenes.make creates without a parent are roots, and Scenes.build releases them once this method
 * returns. The AddWorker passed to setLevelStart is the one Scenes.started calls after the scene's
 * first frame.
 */
using System.Collections.Generic;
using game;
using UnityEngine;

namespace example
{
    /// <summary>
    /// A level scene, opened alone as far as the game knows (no CLevelsConfig): the level's
    /// controllers, a road, a few level objects with stages, workers coming through an AddWorker,
    /// and a hero, a wife and a knight.
    /// </summary>
    public static class LevelScene
    {
        static readonly string[] base_resources = { "food", "wood", "gold", "mana" };

        public static void build()
        {
            Scenes.make("Camera", null, new Vector3(0, 0, -10)).AddComponent<Camera>();

            GameObject level = Scenes.make("Level", null, Vector3.zero);
            CLevelConfig config = level.AddComponent<CLevelConfig>();
            config.start_resorce = new ResourceList();
            // CLevelController.Start copies this list into the level's spendable resources, so
            // these four amounts are what the level opens with.
            config.start_resorce.AddBaseResource(new int[] { 100, 50, 20, 0 });
            level.AddComponent<CLevelController>();
            level.AddComponent<CLevelTiming>();
            level.AddComponent<CInGameAwards>();
            level.AddComponent<CInGameBonus>();
            List<Sprite> cheats = new List<Sprite>();
            // One cheat sprite per base resource, in base_resources order.
            foreach (string resource in base_resources)
                cheats.Add(new Sprite(resource));
            level.AddComponent<CLevelCheats>().cheatsResources = cheats.ToArray();

            GameObject units = Scenes.make("Units", null, Vector3.zero);
            units.AddComponent<CUnitController>().place_pos = Vector3.zero;
            LevelSounds sounds = units.AddComponent<LevelSounds>();
            sounds.hero_target1 = new AudioClip("hero_target1");
            sounds.hero_target2 = new AudioClip("hero_target2");
            sounds.wife_target1 = new AudioClip("wife_target1");
            sounds.wife_target2 = new AudioClip("wife_target2");

            GameObject road = Scenes.make("Waypoints", null, Vector3.zero);
            road.AddComponent<CWaypoins>();
            // Five children named point_0 to point_4, at x = 0, 2, 4, 6 and 8.
            for (int i = 0; i < 5; ++i)
                Scenes.make("point_" + i, road, new Vector3(i * 2, 0));

            // Both objects get one stage of 10 seconds that needs 10 of the named resource; the
            // cost of 10 is fixed inside levelObject.
            levelObject("food_field", new Vector3(2, 2), "default_stage", 10, "food");
            GameObject mill = levelObject("mill", new Vector3(6, 2), "default_stage", 10, "wood");
            mill.AddComponent<YankeeBuilding>().work_timer = 10;
            GameObject picture = Scenes.make("mill_image", mill, mill.transform.position);
            picture.AddComponent<SpriteRenderer>().sprite = new Sprite("mill_0");
            // CUniversalObject.startWork looks for an active CImageHolder among the mill's
            // children, so this child is the one it updates when work starts.
            CImageHolder image_holder = picture.AddComponent<CImageHolder>();
            for (int i = 0; i < 5; ++i)
                image_holder.addSprite(new Sprite("mill_" + i));
            Scenes.make("offset_point", mill, new Vector3(6, 0));

            // This is made with Engine.MakePrefab directly rather than Scenes.make, so the
            // template never enters the roots list that Scenes.build releases.
            GameObject worker = Engine.MakePrefab(new GameObject("worker"));
            worker.AddComponent<SpriteRenderer>().sprite = new Sprite("worker");
            CWorker worker_prefab = worker.AddComponent<CWorker>();
            AddWorker add_worker = mill.AddComponent<AddWorker>();
            // Sets the private field by reflection. The name must match the field exactly, because
            // GetField otherwise returns null and SetValue then throws.
            Scenes.serialize(add_worker, "WorkerPrefrab", worker_prefab);
            add_worker.anim_name = "dance";
            add_worker.worker_count = 3;
            Scenes.setLevelStart(add_worker);

            hero("hero", E_PEOPLE_TYPE.E_HERO, new Vector3(0, -2));
            hero("wife", E_PEOPLE_TYPE.E_WIFE, new Vector3(1, -2));
            hero("knight", E_PEOPLE_TYPE.E_KNIGHT, new Vector3(8, -2));
        }

        static GameObject levelObject(string name, Vector3 position, string stage_name, float work_time, string cost)
        {
            GameObject made = Scenes.make(name, null, position);
            made.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
            Stage stage = new Stage { name = stage_name, WorkTime = work_time };
            stage.Need.Resources.amounts[cost] = 10;
            made.AddComponent<CUniversalObject>().config.stages.Add(stage);
            return made;
        }

        static void hero(string name, E_PEOPLE_TYPE type, Vector3 position)
        {
            GameObject made = Scenes.make(name, null, position);
            made.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
            made.AddComponent<CHero>().unit_type = type;
        }
    }
}
