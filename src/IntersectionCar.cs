/*
 * Holds one car's state: a skid sound instance, 2D position, type, speed, direction, lane and
 * bounding sizes, drawing settings, and braking flags with a skid timer and its limit.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace Geriatrix3D
{
    public class IntersectionCar
    {
        public SoundEffectInstance FXskidInstance;
        public Vector2 position;
        public int type;
        public int speed;
        public int direction;

        public int lane;
        public int boundingX;
        public int boundingY;
        /// <summary>
        /// A new car starts at scale 0.7, unrotated, white, with origin (0, 0) and skidDuration
        /// 180.
        /// </summary>
        public Vector2 origin = new Vector2(0, 0);
        public float rotation = 0f;
        public float scale = 0.7f;
        public Color color = Color.White;
        public bool isBraking = false;
        public bool isFinishedBraking = false;
        public int skidTimer = 0;
        public int skidDuration = 180;
    }

}
