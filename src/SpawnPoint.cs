/*
 * Records the x position a player must pass to trigger enemies of the given type, plus a spawn
 * direction.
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
    public class SpawnPoint
    {
        public int xAxisPos;
        public int type;
        public int spawnDirection;
    }
}
