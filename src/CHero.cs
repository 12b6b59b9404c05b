/*
 * A worker subclass that registers with the unit controller on its first active frame and plays
 * one of two random voice clips when given a target. On arrival or when work stops it may park the
 * unit at home or teleport it. Hero and wife units keep the base behaviour, while the other types
 * are treated as home-bound.
 */
using UnityEngine;

namespace game
{
    public class CHero : CWorker
    {
        public AudioClip attack_enemy_sound;
        private AudioSource audio_source;

        bool isFirstUpdate = true;
        void Start()
        {
            base.Start();
            audio_source = gameObject.AddComponent<AudioSource>();
            audio_source.clip = attack_enemy_sound;
            
            current_relax_timer = 100;
        }

        // Update is called once per frame
        new void Update()
        {
            // Registration waits for the first frame on which the unit is no longer inactive, so a
            // unit spawned inactive joins the controller only once released.
            if (isFirstUpdate && !isInactive)
            {
                isFirstUpdate = false;

                CUnitController.Instance.AddHero(this);

                // Types other than hero and wife, a knight for instance, walk at walk speed and
                // take their first active position as home, which Arrived later checks through
                // isInHome.
                if (unit_type != E_PEOPLE_TYPE.E_HERO &&
                    unit_type != E_PEOPLE_TYPE.E_WIFE)
                {
                    run_speed = walk_speed;
                    setHomePoint(transform.position);
                }
            }
           
            base.Update();
        }


        public static bool isHeroType(E_PEOPLE_TYPE _type)
        {
            return (_type == E_PEOPLE_TYPE.E_HERO
                || _type == E_PEOPLE_TYPE.E_WIFE
                || _type == E_PEOPLE_TYPE.E_KNIGHT);
        }


        public override void addTarget(CUniversalObject _target, Vector3 _offset)
        {
            base.addTarget(_target, _offset);


            // Random.Range with ints excludes the upper bound, so hr is 0 or 1 and each of the two
            // clips is picked about half the time.
            int hr = Random.Range(0, 2);
            if (unit_type == E_PEOPLE_TYPE.E_HERO)
            {
                if (hr == 0)
                    playSound(LevelSounds.Instance.hero_target1);
                else
                    playSound(LevelSounds.Instance.hero_target2);
            }
            else if (unit_type == E_PEOPLE_TYPE.E_WIFE)
            {
                if (hr == 0)
                    playSound(LevelSounds.Instance.wife_target1);
                else
                    playSound(LevelSounds.Instance.wife_target2);
            }
        }

        protected override void Arrived()
        {
            if (unit_type != E_PEOPLE_TYPE.E_HERO
                    && unit_type != E_PEOPLE_TYPE.E_WIFE
                    && isInHome())
            {
                // A home-bound unit that arrives home freezes, plays idle and is pointed one unit
                // below itself. Both relax timers are set to infinity so the relax countdowns
                // never run out and the unit stays put.
                pauseMove(true);
                
                StateMashine.Play( "idle", 1);
                nextDirection(transform.position - new Vector3(0, 1));
                current_relax_timer = float.PositiveInfinity;
                relax_sit_timer = float.PositiveInfinity;

                return;
            }
            else
                base.Arrived();
        }

        public override void StopWorking(CUniversalObject obj)
        {
            base.StopWorking(obj);
            // A result of 0 or more from isRoadDanger, for the road between the last road point
            // and the controller's place position, is what triggers the teleport after work stops.
            if (CWaypoins.Instance.isRoadDanger(LastRoadPoint, CUnitController.Instance.place_pos) >= 0)
            {
                teleportMe(1, true);
            }
        }

    }
}
