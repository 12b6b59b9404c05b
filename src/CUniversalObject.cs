using UnityEngine;

namespace game
{
    /// <summary>
    /// A level object (field, building, tree, altar, chest...) named by its GameObject; workers
    /// work through its stages one after another.
    /// </summary>
    public class CUniversalObject : MonoBehaviour
    {
        public CObjectConfig config = new CObjectConfig();
        public int finished_stage_count;
        public bool is_working_now;
        public float current_work_time;
        CWorker worker;

        public void reduceWorkTime(float seconds)
        {
            config.getCurrentStage().WorkTime -= seconds;
        }

        public void reduceWorkTime(float seconds, string stage_name)
        {
            config.getStageByName(stage_name).WorkTime -= seconds;
        }

        /// <summary>
        /// Takes the current stage's cost from the level and starts it; without the resources,
        /// or with nothing left to do, the worker is sent back.
        /// </summary>
        public void startWork(CWorker _worker)
        {
            Stage stage = config.getCurrentStage();
            ResourceList level_resources = CLevelController.Instance.resources;
            if (stage == null || is_working_now || !level_resources.hasResources(stage.Need.Resources))
            {
                _worker.StopWorking(this);
                return;
            }
            level_resources.takeResources(stage.Need.Resources);
            worker = _worker;
            is_working_now = true;
            current_work_time = 0;

            CImageHolder image_holder = gameObject.GetComponentInChildren<CImageHolder>(false);
            if (image_holder)
                image_holder.uniObjectUpdate();
        }

        void Update()
        {
            if (!is_working_now)
                return;
            current_work_time += Time.deltaTime;
            if (current_work_time < config.getCurrentStage().WorkTime)
                return;

            is_working_now = false;
            finished_stage_count++;
            if (config.current_stage < config.stages.Count - 1)
                config.current_stage++;
            CWorker done_worker = worker;
            worker = null;
            done_worker.StopWorking(this);
        }
    }
}
