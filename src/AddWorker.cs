/*
 * Spawns workers for a level object: add places the first one at once and staggers the rest by
 * coroutine. Each one is positioned, held inactive, given its work animation a moment later and
 * handed the dance time through addWorkerAfterTimer.
 */
using UnityEngine;

namespace game
{
    public class AddWorker : MonoBehaviour
    {
        [SerializeField]
        CWorker WorkerPrefrab;
        public string anim_name;
        public float dance_timer = 1;
        public int worker_count = 1;
        
        public void add()
        {
            addNext();
            
            // Starts at 1 because the first worker was already placed; with dance_timer 1 and
            // worker_count 3 the extra workers come at 1.2 and 2.4 seconds.
            for (int i = 1; i < worker_count; ++i)
            {
                StartCoroutine(CommonIncludes.doAfterSeconds(i * (dance_timer + 0.2f), () => { addNext(); }));
            }
        }

        void addNext()
        {
            // Without a prefab no copy is made, and the CWorker on this same object is used
            // instead.
            CWorker tmp_worker = (WorkerPrefrab == null) ? GetComponent<CWorker>() : Instantiate(WorkerPrefrab);


            if (gameObject.GetComponent<CUniversalObject>())
            {
                int current_index = CWaypoins.Instance.getNearPoint(CommonIncludes.getChildGameObject(gameObject, "offset_point").transform.position);
                tmp_worker.setCurrentPosition(CWaypoins.Instance.getPoint(current_index).position);
            }
            else
            {
                tmp_worker.setCurrentPosition(transform.position);
            }

            tmp_worker.isInactive = true;

            StartCoroutine(CommonIncludes.doAfterSeconds(0.1f, () =>
                {
                    tmp_worker.SetWorkAnimation(anim_name);
                    
                }
                ));

            tmp_worker.addWorkerAfterTimer(dance_timer);
        }

        public void setWorkerCount(int _new_count)
        {
            worker_count = _new_count;
        }
    }
}
