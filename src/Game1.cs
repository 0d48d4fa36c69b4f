/*
 * Holds the game's shared state and sets up the window, gamer services, bloom post-processing and
 * camera. The state covers the save settings, the screen size, the media and sound slots, the
 * texture and model arrays, the entity lists for the main game and the intersection mini game, and
 * the per-controller input state. The constructor runs first and only records graphics
 * preferences, since the graphics device does not exist yet. Initialize runs once the device
 * exists: it adds the bloom component, builds the camera from the viewport, and then hands over to
 * the base class.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Geriatrix3D
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        // Save
        bool operationPending = false;

        /// <summary>
        /// Container and file names for the save game, kept as plain strings.
        /// </summary>
        string containerName = "Geriatrix";
        string filename = "savegame.sav";

        /// <summary>
        /// Seeded from the system clock when the game object is built, so each run draws a
        /// different sequence.
        /// </summary>
        System.Random randomizer = new System.Random();

        /// <summary>
        /// Scaling by (1, -1, 1) negates only Y, so a point at (2, 3, 0) maps to (2, -3, 0) while X
        /// and Z stay unchanged.
        /// </summary>
        Microsoft.Xna.Framework.Matrix invertY = Microsoft.Xna.Framework.Matrix.CreateScale(1, -1, 1); //inverts textures, flips them on the y axis

        /// <summary>
        /// Created eagerly, so it is never null, even before anything has been saved or loaded.
        /// </summary>
        SaveData saveData = new SaveData();

        /// <summary>
        /// Holds no device until one is assigned.
        /// </summary>
        StorageDevice device;

        // reset screen res, dont want window in the middle of screen or half screen..unless you want to remove mouse
        int screenWidth = 1280;
        /// <summary>
        /// The constructor copies these two values into the preferred back buffer size, so changing
        /// them changes the full-screen resolution.
        /// </summary>
        int screenHeight = 720;

        // media 
        VideoPlayer videoPlayer = new VideoPlayer();
        /// <summary>
        /// Only declared here, so it stays null until content is assigned.
        /// </summary>
        Video introVideo;
        Song SONGretroBeat;
        Song SONGroadCrossing;
        Song SONGstreets;

        // intersection mini game
        IntersectionGame intersectionGame = new IntersectionGame();
        /// <summary>
        /// Each entity list has a partner list of the same type. A List&lt;T&gt; throws if it is
        /// changed while a foreach is walking it, so removals can be collected in the partner list
        /// and applied after the walk.
        /// </summary>
        List<IntersectionCar> myIntersectionCarList = new List<IntersectionCar>();
        List<IntersectionCar> myIntersectionCarDeleteList = new List<IntersectionCar>();
        List<IntersectionCloud> myIntersectionCloudList = new List<IntersectionCloud>();
        List<IntersectionCloud> myIntersectionCloudDeleteList = new List<IntersectionCloud>();
        List<IntersectionPlayer> myIntersectionPlayerList = new List<IntersectionPlayer>();
        List<IntersectionPlayer> myIntersectionPlayerDeleteList = new List<IntersectionPlayer>();
        List<IntersectionSkidMark> myIntersectionSkidMarkList = new List<IntersectionSkidMark>();
        List<IntersectionSkidMark> myIntersectionSkidMarkDeleteList = new List<IntersectionSkidMark>();
        List<IntersectionFalseTeeth> myIntersectionFalseTeethList = new List<IntersectionFalseTeeth>();
        List<IntersectionFalseTeeth> myIntersectionFalseTeethDeleteList = new List<IntersectionFalseTeeth>();
        List<IntersectionBlood> myIntersectionBloodList = new List<IntersectionBlood>();
        List<IntersectionBlood> myIntersectionBloodDeleteList = new List<IntersectionBlood>();

        /// <summary>
        /// Arrays have a fixed length, so valid frame indices here run from 0 to 8, and 0 to 14 for
        /// the geriatric frames. A higher index throws IndexOutOfRangeException.
        /// </summary>
        Texture2D[] TEXintersectionGramps = new Texture2D[9];
        Texture2D[] TEXintersectionCar = new Texture2D[9];
        Texture2D[] TEXintersectionGeriatric = new Texture2D[15];
        Texture2D[] TEXbloodSplat = new Texture2D[6];

        // Create a manager class
        Manager manager = new Manager();

        // Define models
        Texture2D[] TEXgrandpaWalk = new Texture2D[17];
        /// <summary>
        /// Each array length caps how many frames or variants can be stored for that animation or
        /// prop. Every slot is null until it is assigned.
        /// </summary>
        Texture2D[] TEXgrandpaOxygen = new Texture2D[14];
        Texture2D[] TEXwalk = new Texture2D[17];
        Texture2D[] TEXzombieGran = new Texture2D[28];
        Texture2D[] TEXzombieJogger = new Texture2D[9];
        Texture2D[] TEXgranParts = new Texture2D[7];
        Texture2D[] TEXjoggerParts = new Texture2D[6];
        Texture2D[] TEXzombieDogBackLeft = new Texture2D[10];
        Texture2D[] TEXzombieDogBackRight = new Texture2D[10];
        Texture2D[] TEXzombieDogFrontLeft = new Texture2D[10];
        Texture2D[] TEXzombieDogFrontRight = new Texture2D[10];
        Texture2D[] TEXzombieDogTear = new Texture2D[4];
        Texture2D[] TEXdogHead = new Texture2D[9];
        Texture2D[] TEXbullet = new Texture2D[10];
        Model[] MODfence = new Model[9];
        Model[] MODstreet = new Model[8];
        Model[] MODbush = new Model[8];
        Texture2D[] TEXzombieWheelChair = new Texture2D[6];
        Model[] MODcar = new Model[6];
        Model[] MODbench = new Model[9];

        /// <summary>
        /// Weapon sprite frames; valid indices run from 0 to length minus one, for example 0 to 12
        /// for the muzzle flash.
        /// </summary>
        Texture2D[] TEXmuzzleFlash = new Texture2D[13];
        Texture2D[] TEXweaponHand1 = new Texture2D[10];
        Texture2D[] TEXpickup = new Texture2D[20];

        //explosion
        Texture2D[] TEXexplode = new Texture2D[100];

        // sounds

        SoundEffect[] FXgrandpaMutter = new SoundEffect[11];
        /// <summary>
        /// Each sound array holds variants of one effect, so the length sets how many variants can
        /// be picked from.
        /// </summary>
        SoundEffect[] FXfeet1 = new SoundEffect[6];
        SoundEffect[] FXpain = new SoundEffect[7];

        SoundEffect[] FXm16 = new SoundEffect[3];
        SoundEffect[] FXshotgun = new SoundEffect[5];
        SoundEffect[] FXak47 = new SoundEffect[4];
        SoundEffect[] FXgrenade = new SoundEffect[3];
        SoundEffect[] FXpistol = new SoundEffect[3];
        SoundEffect[] FXrifle = new SoundEffect[3];



        SoundEffect[] FXricochet = new SoundEffect[7];

        SoundEffect[] FXdogDie = new SoundEffect[4];
        SoundEffect[] FXdogAttack = new SoundEffect[4];


        // entity lists
        List<Player> myPlayerList = new List<Player>();
        /// <summary>
        /// The element type is the game's own Object class, not System.Object, because only the
        /// System namespace is imported and the game namespace is searched first.
        /// </summary>
        List<Object> myObjectList = new List<Object>();
        List<Bullet> myBulletList = new List<Bullet>();
        List<Bullet> myBulletDeleteList = new List<Bullet>();
        List<BulletTrail> myBulletTrailList = new List<BulletTrail>();
        List<BulletTrail> myBulletTrailDeleteList = new List<BulletTrail>();
        List<Zombie> myZombieList = new List<Zombie>();
        List<Zombie> myZombieDeleteList = new List<Zombie>();
        List<ZombieBodyPart> myZombieBodyPartList = new List<ZombieBodyPart>();
        List<ZombieBodyPart> myZombieBodyPartDeleteList = new List<ZombieBodyPart>();
        List<Pickup> myPickupList = new List<Pickup>();
        List<Pickup> myPickupDeleteList = new List<Pickup>();

        List<ZombieBullet> myZombieBulletList = new List<ZombieBullet>();
        List<ZombieBullet> myZombieBulletDeleteList = new List<ZombieBullet>();

        List<Dust> myDustList = new List<Dust>();
        List<Dust> myDustDeleteList = new List<Dust>();

        List<Blood> myBloodList = new List<Blood>();
        List<Blood> myBloodDeleteList = new List<Blood>();

        List<Explosion> myExplosionList = new List<Explosion>();
        List<Explosion> myExplosionDeleteList = new List<Explosion>();

        /// <summary>
        /// Spawn points use the same live list and partner list pattern as the entities.
        /// </summary>
        List<SpawnPoint> mySpawnPointList = new List<SpawnPoint>();
        List<SpawnPoint> mySpawnPointDeleteList = new List<SpawnPoint>();

        Level level = new Level();

        // UI
        List<Message> myMessageList = new List<Message>();
        List<Message> myMessageDeleteList = new List<Message>();

        Texture2D TEXintersectionScene, TEXintersectionGeriatricDie, TEXcloud, TEXhealthBar, TEXskidMark, TEXfade, TEXak47,
            TEXgrenadeLauncher, TEXrocketLauncher, TEXm16, TEXshotgun, TEXsniper, TEXpistol, TEXbarRed, TEXbarBlue, TEXbarGreen, TEXbarEmpty;
        Texture2D TEXzombieSkateboard, TEXzombieSkateboardBottom, TEXzombieSkateboardTop, TEXzombieDogBody, TEXzombieDogHead;
        Texture2D TEXzombieBullet, TEXtitlePage;

        /// <summary>
        /// Six startle and six death sounds; valid indices run from 0 to 5.
        /// </summary>
        SoundEffect[] FXzombieStartle = new SoundEffect[6];
        SoundEffect[] FXzombieDie = new SoundEffect[6];



        Texture2D TEXhowToPlay, TEXcurtain, TEXplayerMarker, TEXplayerMarker2, TEXsmoke, TEXdust, TEXexplosion, TEXblood, TEXglow,
             TEXbulletPistol, TEXweaponHand2, TEXwinPage, TEXwinText, TEXlostPage, TEXlostText;

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        /// <summary>
        /// A BoundingFrustum built from a view and projection matrix can test whether bounding
        /// volumes intersect it.
        /// </summary>
        BoundingFrustum viewFrustrum;

        // Create a camera
        FPSCamera fpsCam;
        Model SkyBox;
        Matrix[] SkyBoxMatrix; // have to use them individually, dont need for sky but for moon

        // Bloom 
        BloomComponent bloom;

        BasicEffect basicEffect;

        // Audio
        SoundEffect FXheavyHit;

        SoundEffect FXintersectionBackground;
        /// <summary>
        /// A SoundEffectInstance can be paused, stopped or looped after it starts, which a one-shot
        /// SoundEffect.Play call cannot.
        /// </summary>
        SoundEffectInstance FXintersectionBackgroundInstance;
        SoundEffect FXcarHorn1;
        SoundEffect FXcarHorn2;
        SoundEffect FXtruckHorn;
        SoundEffect FXvehicleImpact;
        SoundEffect FXskid;

        SoundEffect FXskateboard;
        SoundEffect FXzing;
        SoundEffect FXexplosion;
        SoundEffect FXbreath;

        SoundEffect FXm16reload;
        SoundEffect FXshotgunReload;
        SoundEffect FXak47reload;
        SoundEffect FXak47empty;
        SoundEffect FXgrenadeReload;
        SoundEffect FXpistolReload;
        SoundEffect FXpistolEmpty;
        SoundEffect FXflameThrower;
        SoundEffect FXrocketLaunch;
        SoundEffect FXswitchWeapon;

        /// <summary>
        /// A default GamePadState reports every button as released, so the first comparison against
        /// a live state sees presses as new.
        /// </summary>
        GamePadState lastPadState1 = new GamePadState();
        GamePadState lastPadState2 = new GamePadState();
        GamePadState lastPadState3 = new GamePadState();
        GamePadState lastPadState4 = new GamePadState();

        /// <summary>
        /// new PlayerIndex() gives the enum's zero value, PlayerIndex.One, so all four fields start
        /// on the first controller until reassigned.
        /// </summary>
        PlayerIndex controllingPlayer1 = new PlayerIndex();
        PlayerIndex controllingPlayer2 = new PlayerIndex();
        PlayerIndex controllingPlayer3 = new PlayerIndex();
        PlayerIndex controllingPlayer4 = new PlayerIndex();

        Player player1, player2, player3, player4;
        Object myObject;
        Bullet bullet;
        BulletTrail bulletTrail;
        Zombie zombie;
        ZombieBodyPart zombieBodyPart;

        IntersectionCar intersectionCar;
        IntersectionCloud intersectionCloud;
        IntersectionPlayer intersectionPlayer;
        IntersectionSkidMark intersectionSkidMark;
        IntersectionFalseTeeth intersectionFalseTeeth;
        IntersectionBlood intersectionBlood;

        Pickup pickup;
        ZombieBullet zombieBullet;
        Dust dust;
        Blood blood;
        Explosion explosion;
        SpawnPoint spawnPoint;
        Message message;

        SpriteFont FONT28days, FONTcordia, FONTintersectionText;

        public Game1()
        {
            // The GraphicsDeviceManager has to be created in the constructor so the Game can
            // create the device before Initialize runs.
            graphics = new GraphicsDeviceManager(this);

            Content.RootDirectory = "Content";

            // Multisampling is off and the back buffer is 1280 by 720 in full screen; these
            // preferences take effect when the device is created.
            graphics.PreferMultiSampling = false;
            graphics.PreferredBackBufferWidth = screenWidth;
            graphics.PreferredBackBufferHeight = screenHeight;
            graphics.IsFullScreen = true;

            // The Guide class needs the GamerServicesComponent to be registered.
            Components.Add(new GamerServicesComponent(this));

            // With this set, Guide.IsTrialMode reports true, so trial-only paths run as they would
            // for an unpurchased copy.
            Guide.SimulateTrialMode = true;
        }

        protected override void Initialize()
        {
            // Added before base.Initialize so the base call also initializes this component along
            // with the rest of the collection.
            bloom = new BloomComponent(this);
            Components.Add(bloom);
            // Uses whichever entry sits at index 5 of the preset table; a different index selects
            // a different look.
            bloom.Settings = BloomSettings.PresetSettings[5];
            bloom.Visible = true;
            // Shows the composited final image rather than one of the intermediate bloom passes.
            bloom.ShowBuffer = BloomComponent.IntermediateBuffer.FinalResult;

            // Built here rather than in the constructor because it reads GraphicsDevice.Viewport,
            // which needs a created device.
            fpsCam = new FPSCamera(GraphicsDevice.Viewport);
            // Starts the camera 10 units up and 50 units along positive Z.
            fpsCam.cameraPosition = new Vector3(0, 10, 50);

            // Initializes the registered components and then triggers LoadContent, so the bloom
            // component and camera are set before content loads.
            base.Initialize();
        }
    }
}
