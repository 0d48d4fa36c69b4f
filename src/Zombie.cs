/*
 * Plain state for one enemy, with no methods: position and drawing values, speeds and health, AI
 * and action codes, attack, charge and throw timers, flags for each limb, the head and the body,
 * and a timer pair for flame resistance.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Geriatrix3D
{
    public class Zombie
    {
        /// <summary>
        /// Each enemy holds its own sound instance reference, which is null until assigned.
        /// </summary>
        public SoundEffectInstance FXskateboardInstance;

        public Vector3 position;
        public Vector3 convertedPosition;
        public Vector2 origin;


       

        public float rotation = 0;
        public float scale = 0.5f;
        public Color color = Color.White;

        public int direction;

        public float walkSpeed = 0.2f;
        public float skateSpeed = 0.2f;
        /// <summary>
        /// Health starts at 50, while damage, range, AI, action and type have no defaults and read
        /// 0 until assigned.
        /// </summary>
        public int health = 50;

        public int frameTimer = 0;

        public int timer = 0;
        public int damage;
        public int range;
        public int granDirection = 0;

        public int AI;
        public int action;
        public int playerTarget;

        public bool isAvoiding = false;

        public int index;//array position

        public bool hasPickup = false;
        public int pickupType = 1;

        public int frame;

        public int type;

        public int chargeTimer = 0;
        /// <summary>
        /// Charging starts with its timer at zero and a duration of 240.
        /// </summary>
        public int chargeDuration = 240;

        public bool isAttacking = false;
        public int attackFrame = 1;
        public int attackTimer = 0;

        public bool isCharging = false;

        /// <summary>
        /// All four leg flags, the head and the body start true, and each is a separate bool, so
        /// any mix of them can be cleared.
        /// </summary>
        public bool hasFrontLeftLeg = true;
        public bool hasFrontRightLeg = true;
        public bool hasBackLeftLeg = true;
        public bool hasBackRightLeg = true;

        public int numberOfTears = 0;

        public bool hasHead = true;

        public bool hasBody = true;



        public int flameResistanceTimer = 0;
        public int flameResistanceThreshold = 5;//decrease threshold to increase speed of incineration.

        public Vector3 boundingSize;

        public float followSpeed;
        public Vector3 targetPosition;

        public int throwTimer = 0;
        public int throwSpeed;


    }
}
