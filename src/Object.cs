/*
 * Plain data for one scene object that may be a car or a bench; the two flags are independent
 * bools, and the gravitize fields hold its fall state.
 */
using System;
using Microsoft.Xna.Framework;

namespace Geriatrix3D
{
    public class Object
    {
        public Vector3 position;
        public float rotation;
        public float scale;
        public int carType;
        public int benchType;
        public bool isCar = false;
        public bool isBench = false;

        public bool isGravitized = false;
        public int gravitizeTimer = 0;
        public int gravitizeThreshold = 10;//the lower threshold the faster the gravitize animation
        public float fallSpeed = 0;
    }
}
