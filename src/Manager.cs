/*
 * Holds game-wide settings and flags as public fields, with no methods, for the other parts of the
 * game to read and change: camera follow values, per-controller vibration, menu position,
 * countdown state, pause and save flags, and sound switches.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;







namespace Geriatrix3D
{
    public class Manager
    { 
        public Vector2 cameraPosition;

        public int numberOfPlayers;

        /// <summary>
        /// Each numbered group of three floats is meant to go with the PlayerIndex of the same
        /// number declared below.
        /// </summary>
        public float vibe1Left, vibe1Right, vibe1Duration;
        public float vibe2Left, vibe2Right, vibe2Duration;
        public float vibe3Left, vibe3Right, vibe3Duration;
        public float vibe4Left, vibe4Right, vibe4Duration;



        public PlayerIndex vibe1, vibe2, vibe3, vibe4;


        //--------------
        public bool trialModeExceeded = false;


        public int gameStart = 0;

        public bool gamePaused = false;


        public bool loadingGame = false;

        public bool savingGame = false;


        public int intersectionCountdownTimer = 0;
        public int intersectionCountdownSpeed = 60;
        public int intersectionCountdownCounter = 10;

        /// <summary>
        /// Both colours start fully opaque, since an alpha of 255 is full opacity in XNA's Color;
        /// the curtain starts black and the title white.
        /// </summary>
        public Color curtainColor = new Color(0, 0, 0, 255);
        public Color titleColor = new Color(255, 255, 255, 255);


        /// <summary>
        /// Camera follow, stop and stop-back distances default to 300, 20 and 20.
        /// </summary>
        public int cameraFollowDistance = 300;

        public int cameraStopDistance = 20;

        public int cameraStopBackDistance = 20;











        public float cameraSpeed = 0.1f;


        //new menu
        public bool mainGame = true;

        /// <summary>
        /// The bool switches and the "On" strings are separate fields, so code that changes one
        /// must also update its partner or they will disagree.
        /// </summary>
        public bool musicOn = true;
        public bool soundOn = true;

        public string music = "On";
        public string sound = "On";


        public int currentCheckpoint = 1;//our mainGame story checkpoint

        public int currentCameraMode = 2;
        //0 = static
        //1 = free roaming 
        //2 = follow player 1

        public int playersJoined = 0;

        public int introTimer = 0;


        public bool menu = true;
        public bool gameInProgress = false;
        public int menuScreen = 0;
        public int menuItem = 1; 


      






    }
}
