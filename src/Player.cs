using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;






namespace Geriatrix3D
{
    /// <summary>
    /// Per-controller player state with no behaviour; all fields are public and hold only starting
    /// values.
    /// </summary>
    public class Player
    {
        public float vibeLeft;
        public float vibeRight;
        public int vibeDuration;
        public PlayerIndex vibeIndex;

        public Vector3 targetCameraPosition;

        public Color markerColor;

        /// <summary>
        /// Null until assigned; nothing in this class creates or stops these sounds.
        /// </summary>
        public SoundEffectInstance FXflameThrowerInstance;
        public SoundEffectInstance FXgravityGunInstance;


        /// <summary>
        /// Keeping the previous state beside the current one lets a new press be told apart from a
        /// held button.
        /// </summary>
        public GamePadState padState;
        public GamePadState lastPadState;
        public PlayerIndex playerIndex;

        public BoundingSphere boundingSphere;

        public bool isActive = false;

        //----------------------------------------
        public int currentLevel = 1;

        /// <summary>
        /// Indexes the per-weapon arrays below. Their slot 0 is not a weapon, so valid weapons are
        /// 1 to 9, and 10 or more throws.
        /// </summary>
        public int currentWeapon = 1;

        public int winCondition = 0;

        /// <summary>
        /// isOutOfLives is a separate flag; nothing here sets it when lives reaches zero.
        /// </summary>
        public int lives = 2;
        public bool isOutOfLives = false;

        public int indexNumber;//usefull for turn manager

        public Vector3 lastPosition;

        public Vector3 convertedPosition;

        public Vector3 gunPosition;
        public Vector3 convertedGunPosition;

        public float gunRotation;

        public Vector2 origin;

        public bool hasMuzzleFlash = false;

        public Vector3 muzzlePosition;
        public Vector2 muzzleOffset;
        public Vector3 convertedMuzzlePosition;

        public Vector3 bulletPosition;
        public Vector3 bulletConvertedPosition;


        public Vector3 position;
        public float rotation = 0;

        public float scale = 0.004f;
        public Color color = Color.White;

        public float depth = 1;

        public int direction = 1;

        public float moveSpeed;
        public float walkSpeed = 0.2f;
        public float runSpeed = 0.6f;
        public float reverseSpeed = 0.1f;
        public float upDownSpeed = 0.2f;

        public bool isReversing = false;

        //GUN STUFF

        public int[] ammunition = new int[]{0,

        10, //(ammo per maguine) 1.automatic pistol
        100,// 2.machine gun
        20,// 3.angle grinder
        10,// 4.revolver
        10,// 5. shotgun
        5,// 6. smart gun
        100,// 7. assault rifle
        500,// 8. flame thrower
        1000, // 9. gravity gun

        };

        /// <summary>
        /// All six weapon tables share one order: slot n is weapon n as labelled here, from 1
        /// automatic pistol to 9 gravity gun. Adding a weapon means adding an entry to every table.
        /// </summary>
        public int[] fireRate = new int[]{0,
        50, // 1.automatic pistol
        80, // 2.machine gun
        10, // 3.angle grinder
        8, // 4. revolver
        160, // 5. shotgun
        130, // 6. smart gun
        5, // 7. assault rifle
        120, // 8. flame thrower
        2, // 9. gravity gun

        };  

        

        /// <summary>
        /// No labels here; entries follow the same weapon order as fireRate.
        /// </summary>
        public int[] damage = new int[]{0,
        10,
        4,
        12,
        10,
        5,
        25,
        0,
        75,
        2,

        };



        public int[] capacity = new int[]{10,

        100, //1.automatic pistol
        5, //2. machine gun
        2, //3. angle grinder
        300, //4. revolver
        10, //5. shotgun
        50, //6. smart gun
        50, //7.assault rifle
        50, //8. flame thrower
        1000, //9. gravitation gun

        }; //capacity

        public float[] recoil = new float[]{0f,

        0.4f, //1.automatic pistol
        0.5f, // 2. machine gun
        0.15f, // 3. angle grinder
        0.1f, // 4. revolver
        0.1f, // 5. shotgun
        0.2f, // 6. smart gun
        0,// 7. assault rifle
        0.1f,             // 8. flame thrower
        0,             // 9. gravity gun

        };



        public float[] velocity = new float[]{0f,

        1f, //1.automatic pistol
        0.4f, //2.machine gun
        2, //3.angle grinder
        2, //4. revolver
        0.5f, //5. shotgun
        0.2f, //6. smart gun
        1, //7.assault rifle
        3, //8. flame thrower
        0.2f, //9. gravity gun

        }; //velocity

        
        public int frame = 1;
        public int frameTimer = 0;
        public int frameThreshold = 3;

        public int health = 100;


        public int oxygen = 100;
        public bool oxygenMode = false;

        public int oxygenUsagetimer = 0;
        public int oxygenUsageSpeed = 20;
        public int oxygenProcess = 0;

        public int oxygenTimer = 0;

        public int oxygenRechargeSpeed = 25;

        public int oxygenPerBreath = 25;
        public int oxygenFrame = 1;
        public int oxygenFrameTimer = 0;

        public int oxygenTransitionThreshold = 6;
        public int oxygenBreathThreshold = 5;


        public int fireTimer = 0;


        public int damageFlashDurationTimer = 0;
        public int damageFlashDuration = 90;
        public Color playerColor = Color.White;
        public int damageFlashSpeedTimer = 0;
        public int damageFlashSpeed = 5;

        public bool injury = false;
    }
}
