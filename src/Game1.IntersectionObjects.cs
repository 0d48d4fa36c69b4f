/*
 * Spawns and ages the objects of the intersection scene (cars, clouds, false-teeth pickups and
 * blood splats) and supplies a view-cone test. Each creator builds one object in a shared Game1
 * field, fills it from the random source, textures and screen size, and appends it to its list.
 * The update methods advance every item in a list by one step per call. They fade items by
 * lowering alpha and queue finished ones in a separate delete list, which is drained only after
 * the loop over the main list ends.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Geriatrix3D
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        #region Creator Methods

        /// <summary>
        /// Builds one car that enters from offscreen and appends it to myIntersectionCarList. The
        /// intersectionCar field is overwritten on every call, so it only ever refers to the newest
        /// car.
        /// </summary>
        public void createIntersectionCar(int lane, int laneSpeed, int direction)
        {
            intersectionCar = new IntersectionCar();
            intersectionCar.FXskidInstance = FXskid.CreateInstance();

            // The branches below cover types 1 to 7. Each type sets its own drawing scale and
            // collision box, and the type also indexes TEXintersectionCar.
            intersectionCar.type = randomizer.Next(1, 8);
            if (intersectionCar.type > 0 && intersectionCar.type <= 5)
            {
                intersectionCar.scale = 0.7f;
                intersectionCar.boundingX = 80;
                intersectionCar.boundingY = 70;
            }
            else if (intersectionCar.type == 6)
            {
                intersectionCar.scale = 0.5f;
                intersectionCar.boundingX = 145;
                intersectionCar.boundingY = 75;
            }
            else if (intersectionCar.type == 7)
            {
                intersectionCar.scale = 0.75f;
                intersectionCar.boundingX = 95;
                intersectionCar.boundingY = 75;
            }

            // Centres the origin on that type's texture so rotation and placement pivot on the
            // car's middle.
            intersectionCar.origin.X = TEXintersectionCar[intersectionCar.type].Width / 2;
            intersectionCar.origin.Y = TEXintersectionCar[intersectionCar.type].Height / 2;

            intersectionCar.direction = direction;
            // Direction 1 starts 120 px left of the screen and direction 2 starts 120 px past the
            // right edge. Any other value leaves X unchanged.
            if (intersectionCar.direction == 1) intersectionCar.position.X = -120;
            if (intersectionCar.direction == 2) intersectionCar.position.X = screenWidth + 120;
            intersectionCar.lane = lane;
            // Lanes 1 to 4 sit 115 px apart, from Y = 165 to 510. Any other lane leaves Y
            // unchanged.
            if (intersectionCar.lane == 1) intersectionCar.position.Y = 165;
            if (intersectionCar.lane == 2) intersectionCar.position.Y = 280;
            if (intersectionCar.lane == 3) intersectionCar.position.Y = 395;
            if (intersectionCar.lane == 4) intersectionCar.position.Y = 510;
            intersectionCar.speed = laneSpeed;

            myIntersectionCarList.Add(intersectionCar);
        }

        public void createClouds(int cloudCover)
        {
            // A cloud spawns only when the roll equals 2, so a larger cloudCover spawns clouds
            // more rarely.
            int n = randomizer.Next(1, cloudCover);

            if (n == 2)
            {
                intersectionCloud = new IntersectionCloud();

                // This is integer division, so the scale is a whole number. For example, 29 / 5
                // gives 5.
                intersectionCloud.scale = randomizer.Next(10, 30) / 5;
                intersectionCloud.position.X = randomizer.Next(-100, screenWidth + 100);
                // Starts the cloud one full scaled texture height above the top edge.
                intersectionCloud.position.Y = -1 * TEXcloud.Height * intersectionCloud.scale;
                intersectionCloud.rotation = randomizer.Next(-100, 100) / 10.0f;
                intersectionCloud.speed = randomizer.Next(2, 6);
                intersectionCloud.color.A = 150;

                myIntersectionCloudList.Add(intersectionCloud);
            }
        }

        /// <summary>
        /// Each call may spawn one pickup, using the same roll-equals-2 odds as the clouds. It then
        /// ages, animates and collects every pickup, and removes the pickups whose alpha has
        /// reached zero.
        /// </summary>
        public void updateFalseTeeth(int spawnRate, int spawnDuration)
        {

            int n = randomizer.Next(1, spawnRate);

            if (n == 2)
            {
                intersectionFalseTeeth = new IntersectionFalseTeeth();

                intersectionFalseTeeth.position.X = randomizer.Next(-50, screenWidth - 50);
                intersectionFalseTeeth.position.Y = randomizer.Next(100, 600);
                intersectionFalseTeeth.scale = 0.5f;
                intersectionFalseTeeth.durationThreshold = spawnDuration;

                myIntersectionFalseTeethList.Add(intersectionFalseTeeth);
            }

            foreach (IntersectionFalseTeeth intersectionFalseTeeth in myIntersectionFalseTeethList)
            {
                if (intersectionFalseTeeth.isCollected)
                {
                    // SmoothStep with a fixed amount of 0.1 moves the scale 2.8% of the remaining
                    // gap each call. For example, 0.5 heading toward 2 becomes 0.542.
                    intersectionFalseTeeth.scale = MathHelper.SmoothStep(intersectionFalseTeeth.scale, 2, 0.1f);
                    // A collected pickup keeps growing and starts fading once its scale reaches
                    // 0.95.
                    if (intersectionFalseTeeth.scale >= 0.95)
                    {
                        // A is a byte, so the later "<= 0" test matches only zero.
                        intersectionFalseTeeth.color.A -= 1;
                        if (intersectionFalseTeeth.color.A <= 0)
                        {
                            myIntersectionFalseTeethDeleteList.Add(intersectionFalseTeeth);
                        }
                    }
                }
                else if (!intersectionFalseTeeth.isCollected)
                {
                    // An uncollected pickup shrinks from its starting 0.5 toward 0.2.
                    intersectionFalseTeeth.scale = MathHelper.SmoothStep(intersectionFalseTeeth.scale, .2f, 0.1f);
                }

                // The duration is counted in calls to this method, not in time. Once the threshold
                // is reached, the pickup fades whether or not it was collected.
                intersectionFalseTeeth.durationTimer++;
                if (intersectionFalseTeeth.durationTimer >= intersectionFalseTeeth.durationThreshold)
                {
                    intersectionFalseTeeth.color.A -= 1;
                    if (intersectionFalseTeeth.color.A <= 0)
                    {
                        myIntersectionFalseTeethDeleteList.Add(intersectionFalseTeeth);
                    }
                }

                foreach (IntersectionPlayer intersectionPlayer in myIntersectionPlayerList)
                {
                    // isCollected is checked per player, so a pickup is credited once, to the
                    // first living player in list order within 50 units.
                    if (intersectionPlayer.isAlive && !intersectionFalseTeeth.isCollected)
                    {
                        if (Vector2.Distance(intersectionPlayer.position, intersectionFalseTeeth.position) < 50)
                        {
                            intersectionGame.falseTeethCollected += 1;
                            intersectionPlayer.falseTeethCollected += 1;
                            intersectionFalseTeeth.isCollected = true;
                        }
                    }
                }
            }

            // Removal is deferred because changing a List while a foreach walks it throws.
            if (myIntersectionFalseTeethDeleteList.Count > 0)
            {
                foreach (IntersectionFalseTeeth intersectionFalseTeeth in myIntersectionFalseTeethDeleteList)
                {
                    myIntersectionFalseTeethList.Remove(intersectionFalseTeeth);
                }
                myIntersectionFalseTeethDeleteList.Clear();
            }
        }

        /// <summary>
        /// The loop runs from 0 to quantity inclusive, so quantity 3 gives four splats and a
        /// negative quantity gives none.
        /// </summary>
        public void createSplat(int quantity, Vector2 position)
        {

            for (int i = 0; i <= quantity; i += 1)
            {
                intersectionBlood = new IntersectionBlood();

                intersectionBlood.type = randomizer.Next(1, 6);
                // The origin is always taken from texture 1, whichever type was rolled.
                intersectionBlood.origin.X = TEXbloodSplat[1].Width / 2;
                intersectionBlood.origin.Y = TEXbloodSplat[1].Height / 2;
                intersectionBlood.color = Color.White;

                intersectionBlood.rotation = randomizer.Next(-100, 100) / 10.0f;
                intersectionBlood.scale = 0.5f;
                // Each splat is jittered from -10 to 9 px on each axis around the given position.
                intersectionBlood.position.X = position.X + randomizer.Next(-10, 10);
                intersectionBlood.position.Y = position.Y + randomizer.Next(-10, 10);

                myIntersectionBloodList.Add(intersectionBlood);
            }
        }

        /// <summary>
        /// A splat stays fully opaque until its timer passes life. Because Color.White starts alpha
        /// at 255, the splat then takes 255 more calls to reach zero and be removed.
        /// </summary>
        public void updateSplat()
        {
            foreach (IntersectionBlood intersectionBlood in myIntersectionBloodList)
            {
                intersectionBlood.timer += 1;
                if (intersectionBlood.timer > intersectionBlood.life)
                {
                    intersectionBlood.color.A -= 1;
                    if (intersectionBlood.color.A <= 0)
                    {
                        myIntersectionBloodDeleteList.Add(intersectionBlood);
                    }
                }
            }

            if (myIntersectionBloodDeleteList.Count > 0)
            {
                foreach (IntersectionBlood intersectionBlood in myIntersectionBloodDeleteList)
                {
                    myIntersectionBloodList.Remove(intersectionBlood);
                }
                myIntersectionBloodDeleteList.Clear();
            }

        }

        /// <summary>
        /// Tests whether posSecond lies inside the cone of half-angle fov, in radians, around
        /// facingFirst. The test compares angles only if facingFirst has unit length. For example,
        /// fov = π/4 gives a threshold of about 0.707.
        /// </summary>
        public bool IsInFOV(Vector3 position, Vector3 facingFirst, Vector3 posSecond, double fov)
        {
            Vector3 vectorToSecond = posSecond - position;
            vectorToSecond.Normalize();
            //will return true if vector FacingFirst and vectorToSecond are within the cosine of FOV
            return Vector3.Dot(facingFirst, vectorToSecond) >= Math.Cos(fov);

        }

        #endregion
    }
}
