using Microsoft.Xna.Framework;

namespace Geriatrix3D
{
    /// <summary>
    /// One false-teeth item on the road; durationThreshold has no default, so it reads 0 unless
    /// set.
    /// </summary>
    public class IntersectionFalseTeeth
    {
        public Vector2 position;
        public Vector2 origin;

        public float rotation;
        public float scale;
        public Color color = Color.White;

        
        public int durationTimer = 0;
        public int durationThreshold;//how long the false teeth stays on the ground

        public bool isCollected = false;
    }
}
