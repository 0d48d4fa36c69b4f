/*
 * Tracks one explosion's animation as a frame counter: the caller runs updateFrame once per
 * update, and the explosion is flagged dead when the frame reaches 99.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;




namespace Geriatrix3D
{
    public class Explosion
    {
        public List<Explosion> myExplosionDeleteList = new List<Explosion>();

        public Vector3 position;
        public Vector3 convertedPosition;

        public Vector2 origin = new Vector2(250, 250);


        public float rotation;
        public float scale;

        public Color color;


        public int frameTimer = 0;
        public int frameThreshold = 1;

        public int frame = 3;

        public bool isDead = false;


        /// <summary>
        /// With frameThreshold 1, the timer must pass 1 before the frame moves, so each frame lasts
        /// two calls; going from frame 3 to 99 takes 96 steps, or 192 calls.
        /// </summary>
        public void updateFrame()
        {
            frameTimer++;
            if (frameTimer > frameThreshold)
            {
                frameTimer = 0;
                frame++;
                if (frame >= 99)
                {
                    isDead = true;
                
                }
            }
        
        }
    }
}
