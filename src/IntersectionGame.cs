/*
 * Holds the settings and running counters of one intersection round as public fields with no
 * logic; lanes 1 to 4 each get their own speed, direction, intensity and spawn-timer field.
 */
namespace Geriatrix3D
{
    public class IntersectionGame
    {
        /// <summary>
        /// No default is set, so the target reads 0 until setup assigns it.
        /// </summary>
        public int falseTeethTarget;

        public bool falseTeethGame = true;

        public int falseTeethCollected = 0;

        public int falseTeethSpawnSpeed = 1000;

        public int falseTeethDuration = 300;

        public int players;

        public int lanes;

        /// <summary>
        /// None of the lane fields has a default, so each stays 0 until the setup code assigns it.
        /// </summary>
        public int lane1Speed;
        public int lane2Speed;
        public int lane3Speed;
        public int lane4Speed;

        public int lane1Direction;
        public int lane2Direction;
        public int lane3Direction;
        public int lane4Direction;

        public int lane1Intensity;
        public int lane2Intensity;
        public int lane3Intensity;
        public int lane4Intensity;

        public int minCarSpeed = 180;

        public int cloudCover = 400;


        public bool player1Active;
        public bool player2Active;
        public bool player3Active;
        public bool player4Active;



        public int lane1SpawnTimer;
        public int lane2SpawnTimer;
        public int lane3SpawnTimer;
        public int lane4SpawnTimer;

        public int activePlayersExited = 0;

    }
}
