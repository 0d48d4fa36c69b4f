/*
 * Holds the state of one projectile as public fields with no methods, so the code that creates,
 * moves and draws bullets reads and writes them directly.
 */
using Microsoft.Xna.Framework;

namespace Geriatrix3D
{
    public class Bullet
    {
        public Vector3 position;
        public Vector3 convertedPosition;

        public float rotation;
        public float rotationSpeed;
        public float visualRotation = 0;

        public float scale;
        public Color color = Color.White;
        public Vector2 origin;

        public int direction;

        public float speed;
        public float acceleration;

        public int distance = 0;

        public int range;
        public int damage;

        public int type;//1=player, 2=zombie

        public int explodeTimer = 0;
    }
}
