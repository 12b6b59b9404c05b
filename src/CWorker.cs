/*
 * Moves a unit in a straight line, a fixed step per frame, toward one destination, and reacts when
 * it gets there. addTarget and StopWorking both start a walk through walkTo. On arrival, Arrived
 * either plays the work animation and hands the unit to its target, or plays idle. With no walk
 * and no target, relax counts down two idle timers, and walkTo rewinds both of them. When no home
 * point has been set, home is the unit controller's place_pos.
 */
using UnityEngine;

namespace game
{
    /// <summary>
    /// A unit: walks straight to a target or home, works at level objects, and rests when idle.
    /// </summary>
    public class CWorker : MonoBehaviour
    {
        public E_PEOPLE_TYPE unit_type = E_PEOPLE_TYPE.E_ALL;
        public float walk_speed = 1;
        public float run_speed = 2;
        /// <summary>
        /// While true, Update returns at once, so the unit neither moves nor relaxes;
        /// addWorkerAfterTimer clears it after a delay.
        /// </summary>
        public bool isInactive;

        // Seconds idle before the unit rests, then before it sits; the resets come from the two
        // times below.
        public float current_relax_timer = 5;
        public float relax_sit_timer = 5;
        public float relax_time = 5;
        public float sit_time = 5;

        /// <summary>
        /// Where the unit last came to rest: at Start, on arrival, or through setCurrentPosition;
        /// it does not change during a walk.
        /// </summary>
        public Vector3 LastRoadPoint;
        public Vector3 direction;

        Animator state_mashine;
        CUniversalObject target;
        Vector3 destination;
        Vector3 home_point;
        bool has_home;
        bool is_moving;
        bool is_paused;
        string work_animation = "work";

        /// <summary>
        /// Finds the Animator, or adds one, so every Play call has a component to act on.
        /// </summary>
        public Animator StateMashine
        {
            get
            {
                if (!state_mashine)
                    state_mashine = GetComponent<Animator>();
                if (!state_mashine)
                    state_mashine = gameObject.AddComponent<Animator>();
                return state_mashine;
            }
        }

        Vector3 homePoint
        {
            get { return has_home ? home_point : CUnitController.Instance.place_pos; }
        }

        protected void Start()
        {
            LastRoadPoint = transform.position;
        }

        protected void Update()
        {
            if (isInactive || is_paused)
                return;
            if (is_moving)
            {
                float speed = run_speed + CInGameBonus.getBonusSpeed(unit_type, run_speed);
                Vector3 way = destination - transform.position;
                // Snapping when the rest of the way fits in one step prevents overshoot. With
                // speed 2 and deltaTime 0.02 the step is 0.04, so a unit 0.03 away lands exactly
                // on destination.
                if (way.magnitude <= speed * Time.deltaTime)
                {
                    transform.position = destination;
                    // Cleared before Arrived runs, so a walk started from inside Arrived is not
                    // cancelled afterwards.
                    is_moving = false;
                    LastRoadPoint = destination;
                    Arrived();
                }
                else
                {
                    transform.position = transform.position + way.normalized * (speed * Time.deltaTime);
                }
            }
            else if (!target)
            {
                relax();
            }
        }

        /// <summary>
        /// The first timer plays relax once when it reaches 0, and only then does the second start
        /// and play sit once. With both at 5, relax comes after about 5 idle seconds and sit after
        /// about 10.
        /// </summary>
        void relax()
        {
            if (current_relax_timer > 0)
            {
                current_relax_timer -= Time.deltaTime;
                if (current_relax_timer <= 0)
                    StateMashine.Play("relax", 0);
            }
            else if (relax_sit_timer > 0)
            {
                relax_sit_timer -= Time.deltaTime;
                if (relax_sit_timer <= 0)
                    StateMashine.Play("sit", 0);
            }
        }

        void walkTo(Vector3 point)
        {
            destination = point;
            is_moving = true;
            // A new walk also lifts any pause.
            is_paused = false;
            current_relax_timer = relax_time;
            relax_sit_timer = sit_time;
            nextDirection(point);
        }

        public virtual void addTarget(CUniversalObject _target, Vector3 _offset)
        {
            target = _target;
            walkTo(_target.transform.position + _offset);
        }

        protected virtual void Arrived()
        {
            if (target)
            {
                StateMashine.Play(work_animation, 0);
                target.startWork(this);
            }
            else
            {
                StateMashine.Play("idle", 0);
            }
        }

        public virtual void StopWorking(CUniversalObject obj)
        {
            target = null;
            walkTo(homePoint);
        }

        public void setHomePoint(Vector3 point)
        {
            home_point = point;
            has_home = true;
        }

        /// <summary>
        /// A tolerance of 0.01 rather than equality, so small float drift still counts as home.
        /// </summary>
        public bool isInHome()
        {
            return Vector3.Distance(transform.position, homePoint) < 0.01f;
        }

        public void pauseMove(bool pause)
        {
            // Freezes the walk but keeps destination, so clearing the pause resumes the same walk.
            is_paused = pause;
        }

        public void nextDirection(Vector3 point)
        {
            direction = (point - transform.position).normalized;
        }

        public void playSound(AudioClip clip)
        {
            AudioSource source = GetComponent<AudioSource>();
            // With no AudioSource the clip is simply not played.
            if (!source)
                return;
            source.clip = clip;
            source.Play();
        }

        /// <summary>
        /// Stops at once; after the delay it stands at home, or at the units' place when to_home is
        /// false, and has arrived there.
        /// </summary>
        public void teleportMe(float delay, bool to_home)
        {
            // The unit stops at once but stays where it is until the delay passes; the coroutine
            // belongs to this behaviour.
            is_moving = false;
            StartCoroutine(CommonIncludes.doAfterSeconds(delay, () =>
            {
                setCurrentPosition(to_home ? homePoint : CUnitController.Instance.place_pos);
                // If a target is still set, arriving here starts work on it.
                Arrived();
            }));
        }

        public void setCurrentPosition(Vector3 point)
        {
            transform.position = point;
            LastRoadPoint = point;
            // Also ends any walk in progress, so Update will not pull the unit back toward the old
            // destination.
            is_moving = false;
        }

        public void SetWorkAnimation(string anim_name)
        {
            work_animation = anim_name;
            // Plays the animation now and also stores it, so the next arrival at a target uses it.
            StateMashine.Play(anim_name, 0);
        }

        public void addWorkerAfterTimer(float timer)
        {
            StartCoroutine(CommonIncludes.doAfterSeconds(timer, () =>
            {
                isInactive = false;
                StateMashine.Play("idle", 0);
            }));
        }
    }
}
