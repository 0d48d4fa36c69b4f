/*
 * Plain state for one player in the intersection mode: 2D position and drawing values, movement
 * speeds, animation counters and a per-player false-teeth tally.
 */
using Microsoft.Xna.Framework;

namespace Geriatrix3D
{
    public class IntersectionPlayer
    {
        public Color markerColor;

        public Vector2 position;
        public Vector2 origin = new Vector2(150, 100);

        public int playerNumber;




        public float rotation = 0;
        public float scale = 0.3f;
        public Color color = Color.White;

        public bool isAlive = true;


        public float walkSpeed = 1.5f;
        public float reverseSpeed = 0.8f;
        public float turnSpeed = 0.01f;

        /// <summary>
        /// Animation starts on frame 1 with its timer at zero and a threshold of 3.
        /// </summary>
        public int frame = 1;
        public int frameTimer = 0;
        public int frameThreshold = 3;


        public int falseTeethCollected = 0;

        public int numberOfPlayers = 1;

        public bool hasReachedSideOfRoad = false;


    }
}
