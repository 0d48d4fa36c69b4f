/*
 * Renders the game's sprites and handles simple placement and blocking of scenery objects. Each
 * draw method transforms a world position by fpsCam.viewMatrix * invertY and stores the result in
 * the item's convertedPosition. It then passes that result's X and Y as the sprite position and
 * its Z as the sprite layer depth, adding small offsets to separate stacked parts. The draw
 * methods only issue spriteBatch.Draw calls, so they must run between the batch's Begin and End.
 * createObject turns a type code into a bench or car in myObjectList, and updateObjects pushes
 * each player back out of those objects' footprints; distanceToDamage is a standalone falloff
 * calculation on the X-Z plane.
 */
#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using System.Xml.Serialization;
#endregion





namespace Geriatrix3D
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        
        /// <summary>
        /// Draws every zombie in myZombieList, choosing textures by type (1 to 5) and mirroring by
        /// direction: 2 draws unflipped and 1 flips horizontally. A zombie whose type or direction
        /// matches none of these is transformed but not drawn. Type 5 is the exception: it ignores
        /// direction.
        /// </summary>
        public void drawZombiePointSprites()
        {

            foreach (Zombie myZombie in myZombieList)
            {
                // Because convertedPosition is assigned through the foreach variable, Zombie must
                // be a reference type, so the transformed position stays on the zombie in the list
                // and is refreshed every time this method runs.
                myZombie.convertedPosition = Vector3.Transform(new Vector3(myZombie.position.X, myZombie.position.Y, myZombie.position.Z), fpsCam.viewMatrix * invertY);
                // The type tests are separate ifs rather than else-if, but a zombie holds one type
                // value, so at most one branch draws it.
                if (myZombie.type == 1)
                {
                    if (myZombie.direction == 2)
                      
                    {
                        // With hasBody false only TEXzombieSkateboardBottom is drawn, and the
                        // origin's Y is forced to 630 instead of myZombie.origin.Y. The bottom
                        // texture therefore pivots at Y 630 of its own pixels rather than at the
                        // zombie's usual origin.
                        if (myZombie.hasBody)
                            spriteBatch.Draw(TEXzombieSkateboard, new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                            myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.None, myZombie.convertedPosition.Z);
                        else
                            spriteBatch.Draw(TEXzombieSkateboardBottom, new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                myZombie.color, myZombie.rotation, new Vector2(myZombie.origin.X, 630f), myZombie.scale, SpriteEffects.None, myZombie.convertedPosition.Z);

                    }
                    if (myZombie.direction == 1)
                    {
                        if (myZombie.hasBody)
                            spriteBatch.Draw(TEXzombieSkateboard, new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                            myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.FlipHorizontally, myZombie.convertedPosition.Z);
                        else
                            spriteBatch.Draw(TEXzombieSkateboardBottom, new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                myZombie.color, myZombie.rotation, new Vector2(myZombie.origin.X, 630f), myZombie.scale, SpriteEffects.FlipHorizontally, myZombie.convertedPosition.Z);

                    }
                
                }
                // Gran and jogger (types 2 and 3) are animated: myZombie.frame indexes the texture
                // array, so frame must stay within the array loaded for that type.
                if (myZombie.type == 2)
                {
                    if (myZombie.direction == 2)
                        spriteBatch.Draw(TEXzombieGran[myZombie.frame], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                            myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.None, myZombie.convertedPosition.Z);

                    if (myZombie.direction == 1)
                        spriteBatch.Draw(TEXzombieGran[myZombie.frame], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                            myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.FlipHorizontally, myZombie.convertedPosition.Z);


                }
                if (myZombie.type == 3)
                {
                    if (myZombie.direction == 2)
                        spriteBatch.Draw(TEXzombieJogger[myZombie.frame], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                            myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.None, myZombie.convertedPosition.Z);

                    if (myZombie.direction == 1)
                        spriteBatch.Draw(TEXzombieJogger[myZombie.frame], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                            myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.FlipHorizontally, myZombie.convertedPosition.Z);


                }
                // The wheelchair type has no direction test and is always drawn unflipped,
                // whatever direction holds.
                if (myZombie.type == 5)
                {
                    spriteBatch.Draw(TEXzombieWheelChair[myZombie.frame], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                        myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.None, myZombie.convertedPosition.Z);

                }
                // The dog (type 4) is assembled from separate head, body and four leg textures,
                // each drawn only while its matching has flag is set, so a lost part simply stops
                // being drawn. All parts share one position, origin, rotation and scale; only the
                // layer depth differs.
                if (myZombie.type == 4)
                {
                    if (myZombie.direction == 2)
                    {
                        // The head animates by attackFrame rather than frame, so it runs
                        // independently of the legs. Depth offsets are head +0.1, body 0, left
                        // legs -0.2, right legs +0.2 and wound overlays +0.22. Whether a higher
                        // depth lands in front or behind depends on the sort mode the batch was
                        // begun with.
                        if (myZombie.hasHead)
                            spriteBatch.Draw(TEXdogHead[myZombie.attackFrame], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                    myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.None, myZombie.convertedPosition.Z + 0.1f);

                        if (myZombie.hasBody)
                            spriteBatch.Draw(TEXzombieDogBody, new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.None, myZombie.convertedPosition.Z);

                        if (myZombie.hasFrontLeftLeg)
                            spriteBatch.Draw(TEXzombieDogFrontLeft[myZombie.frame], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.None, myZombie.convertedPosition.Z - 0.2f);

                        if (myZombie.hasFrontRightLeg)
                            spriteBatch.Draw(TEXzombieDogFrontRight[myZombie.frame], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.None, myZombie.convertedPosition.Z + 0.2f);

                        if (myZombie.hasBackLeftLeg)
                            spriteBatch.Draw(TEXzombieDogBackLeft[myZombie.frame], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.None, myZombie.convertedPosition.Z - 0.2f);

                        if (myZombie.hasBackRightLeg)
                            spriteBatch.Draw(TEXzombieDogBackRight[myZombie.frame], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.None, myZombie.convertedPosition.Z + 0.2f);

                        // The tear overlays accumulate because each threshold is checked on its
                        // own. Health 20 draws tear 1, health 12 draws tears 1 and 2, and health 5
                        // draws all three. Index 0 of TEXzombieDogTear is never read here.
                        if (myZombie.health < 25)
                            spriteBatch.Draw(TEXzombieDogTear[1], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.None, myZombie.convertedPosition.Z + 0.22f);

                        if (myZombie.health < 15)
                            spriteBatch.Draw(TEXzombieDogTear[2], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.None, myZombie.convertedPosition.Z + 0.22f);

                        if (myZombie.health < 10)
                            spriteBatch.Draw(TEXzombieDogTear[3], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.None, myZombie.convertedPosition.Z + 0.22f);


                    }
                    // Mirror of the direction-2 block using FlipHorizontally. Any change to part
                    // depths or conditions there has to be repeated here to keep both facings
                    // alike.
                    if (myZombie.direction == 1)
                    {
                        if (myZombie.hasHead)
                            spriteBatch.Draw(TEXdogHead[myZombie.attackFrame], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                    myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.FlipHorizontally, myZombie.convertedPosition.Z + 0.1f);

                        if (myZombie.hasBody)
                            spriteBatch.Draw(TEXzombieDogBody, new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.FlipHorizontally, myZombie.convertedPosition.Z);

                        if (myZombie.hasFrontLeftLeg)
                            spriteBatch.Draw(TEXzombieDogFrontLeft[myZombie.frame], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.FlipHorizontally, myZombie.convertedPosition.Z - 0.2f);

                        if (myZombie.hasFrontRightLeg)
                            spriteBatch.Draw(TEXzombieDogFrontRight[myZombie.frame], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.FlipHorizontally, myZombie.convertedPosition.Z + 0.2f);

                        if (myZombie.hasBackLeftLeg)
                            spriteBatch.Draw(TEXzombieDogBackLeft[myZombie.frame], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.FlipHorizontally, myZombie.convertedPosition.Z - 0.2f);

                        if (myZombie.hasBackRightLeg)
                            spriteBatch.Draw(TEXzombieDogBackRight[myZombie.frame], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.FlipHorizontally, myZombie.convertedPosition.Z + 0.2f);


                        
                        if (myZombie.health < 25)
                            spriteBatch.Draw(TEXzombieDogTear[1], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.FlipHorizontally, myZombie.convertedPosition.Z + 0.22f);

                        if (myZombie.health < 15)
                            spriteBatch.Draw(TEXzombieDogTear[2], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.FlipHorizontally, myZombie.convertedPosition.Z + 0.22f);

                        if (myZombie.health < 10)
                            spriteBatch.Draw(TEXzombieDogTear[3], new Vector2(myZombie.convertedPosition.X, myZombie.convertedPosition.Y), null,
                                myZombie.color, myZombie.rotation, myZombie.origin, myZombie.scale, SpriteEffects.FlipHorizontally, myZombie.convertedPosition.Z + 0.22f);

                    }



                }


            }


        }
        /// <summary>
        /// Draws each pickup with TEXpickup indexed by the pickup's type, so every type in use
        /// needs a loaded texture at that index. Pickups are never flipped.
        /// </summary>
        public void drawPickups()
        {

            foreach (Pickup myPickup in myPickupList)
            {
                // Unlike the zombie loop, the position is passed directly without copying into a
                // new vector; the result is again stored back on the pickup.
                myPickup.convertedPosition = Vector3.Transform(myPickup.position, fpsCam.viewMatrix * invertY);
                spriteBatch.Draw(TEXpickup[myPickup.type], new Vector2(myPickup.convertedPosition.X, myPickup.convertedPosition.Y),null,
                    myPickup.color, myPickup.rotation, myPickup.origin, myPickup.scale, SpriteEffects.None, myPickup.convertedPosition.Z);
            }

        }

        /// <summary>
        /// Draws dust, then blood, then explosions, each list in its own order, transforming each
        /// item into convertedPosition exactly as the zombie pass does.
        /// </summary>
        public void drawParticles()
        {
            foreach (Dust myDust in myDustList)
            {
                myDust.convertedPosition = Vector3.Transform(myDust.position, fpsCam.viewMatrix * invertY);
                spriteBatch.Draw(TEXdust, new Vector2(myDust.convertedPosition.X, myDust.convertedPosition.Y),null,
                    myDust.color, myDust.rotation, myDust.origin, myDust.scale, SpriteEffects.None, myDust.convertedPosition.Z);
            }

            foreach (Blood myBlood in myBloodList)
            {
                myBlood.convertedPosition = Vector3.Transform(myBlood.position, fpsCam.viewMatrix * invertY);
                // Blood adds 0.1 to its layer depth, which separates it from dust and explosions
                // that transform to the same point.
                spriteBatch.Draw(TEXblood, new Vector2(myBlood.convertedPosition.X, myBlood.convertedPosition.Y),null,
                    myBlood.color, myBlood.rotation, myBlood.origin, myBlood.scale, SpriteEffects.None, myBlood.convertedPosition.Z+0.1f);
            }

            foreach (Explosion myExplode in myExplosionList)
            {
                myExplode.convertedPosition = Vector3.Transform(myExplode.position, fpsCam.viewMatrix * invertY);
                // Explosions animate through TEXexplode by frame, which must stay within that
                // array.
                spriteBatch.Draw(TEXexplode[myExplode.frame], new Vector2(myExplode.convertedPosition.X, myExplode.convertedPosition.Y),null,
                    myExplode.color, myExplode.rotation, myExplode.origin, myExplode.scale, SpriteEffects.None, myExplode.convertedPosition.Z);
            }


        }

        /// <summary>
        /// Draws the detached pieces in myZombieBodyPartList. The type code picks the texture: 1 is
        /// the skateboard top and 2 to 5 are dog pieces, with both legs fixed at frame 1. Codes 6
        /// to 11 are gran pieces and 12 to 15 jogger pieces. Direction 2 draws unflipped, 1
        /// flipped, and any other direction or type draws nothing.
        /// </summary>
        public void drawZombieBodyParts()
        {

            foreach (ZombieBodyPart myPart in myZombieBodyPartList)
            {
                // Transformed the same way as zombies and stored on each part before the type
                // branches below read it.
                myPart.convertedPosition = Vector3.Transform(myPart.position, fpsCam.viewMatrix * invertY);


                if (myPart.direction == 2)
                {
                    if (myPart.type == 1)
                        spriteBatch.Draw(TEXzombieSkateboardTop, new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.None, myPart.convertedPosition.Z);

                    // Within each set, depth rises by 0.01 per piece (dog 0.01 to 0.04), so pieces
                    // overlapping at the same point keep a fixed stacking order.
                    if (myPart.type == 2)
                        spriteBatch.Draw(TEXzombieDogBackLeft[1], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.None, myPart.convertedPosition.Z+0.01f);

                    if (myPart.type == 3)
                        spriteBatch.Draw(TEXzombieDogFrontRight[1], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.None, myPart.convertedPosition.Z + 0.02f);

                    if (myPart.type == 4)
                        spriteBatch.Draw(TEXzombieDogHead, new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.None, myPart.convertedPosition.Z + 0.03f);

                    if (myPart.type == 5)
                        spriteBatch.Draw(TEXzombieDogBody, new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.None, myPart.convertedPosition.Z + 0.04f);

                    //GRAN
                    if (myPart.type == 6)
                        spriteBatch.Draw(TEXgranParts[1], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.None, myPart.convertedPosition.Z);

                    // Gran types 6 to 11 map to TEXgranParts[type - 5], so type 7 uses index 2 and
                    // index 0 is never read. Depth offsets run from 0 to 0.05 across the six
                    // pieces.
                    if (myPart.type == 7)
                        spriteBatch.Draw(TEXgranParts[2], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.None, myPart.convertedPosition.Z + 0.01f);

                    if (myPart.type == 8)
                        spriteBatch.Draw(TEXgranParts[3], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.None, myPart.convertedPosition.Z + 0.02f);

                    if (myPart.type == 9)
                        spriteBatch.Draw(TEXgranParts[4], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.None, myPart.convertedPosition.Z + 0.03f);

                    if (myPart.type == 10)
                        spriteBatch.Draw(TEXgranParts[5], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.None, myPart.convertedPosition.Z + 0.04f);

                    if (myPart.type == 11)
                        spriteBatch.Draw(TEXgranParts[6], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.None, myPart.convertedPosition.Z + 0.05f);

                    //JOGGER

                    if (myPart.type == 12)
                        spriteBatch.Draw(TEXjoggerParts[1], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.None, myPart.convertedPosition.Z);

                    // Jogger types 12 to 15 map to TEXjoggerParts[type - 11], so type 13 uses
                    // index 2, with depth offsets from 0 to 0.03.
                    if (myPart.type == 13)
                        spriteBatch.Draw(TEXjoggerParts[2], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.None, myPart.convertedPosition.Z + 0.01f);

                    if (myPart.type == 14)
                        spriteBatch.Draw(TEXjoggerParts[3], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.None, myPart.convertedPosition.Z + 0.02f);

                    if (myPart.type == 15)
                        spriteBatch.Draw(TEXjoggerParts[4], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.None, myPart.convertedPosition.Z + 0.03f);



                }
                // Same type-to-texture mapping and depth offsets as the direction-2 block, flipped
                // horizontally; a new part type needs an entry in both blocks.
                if (myPart.direction == 1)
                {
                    if (myPart.type == 1)
                        spriteBatch.Draw(TEXzombieSkateboardTop, new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.FlipHorizontally, myPart.convertedPosition.Z);

                    if (myPart.type == 2)
                        spriteBatch.Draw(TEXzombieDogBackLeft[1], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.FlipHorizontally, myPart.convertedPosition.Z + 0.01f);

                    if (myPart.type == 3)
                        spriteBatch.Draw(TEXzombieDogFrontRight[1], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.FlipHorizontally, myPart.convertedPosition.Z + 0.02f);

                    if (myPart.type == 4)
                        spriteBatch.Draw(TEXzombieDogHead, new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.FlipHorizontally, myPart.convertedPosition.Z + 0.03f);

                    if (myPart.type == 5)
                        spriteBatch.Draw(TEXzombieDogBody, new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.FlipHorizontally, myPart.convertedPosition.Z + 0.04f);

                    //GRAN
                    if (myPart.type == 6)
                        spriteBatch.Draw(TEXgranParts[1], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.FlipHorizontally, myPart.convertedPosition.Z);

                    if (myPart.type == 7)
                        spriteBatch.Draw(TEXgranParts[2], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.FlipHorizontally, myPart.convertedPosition.Z + 0.01f);

                    if (myPart.type == 8)
                        spriteBatch.Draw(TEXgranParts[3], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.FlipHorizontally, myPart.convertedPosition.Z + 0.02f);

                    if (myPart.type == 9)
                        spriteBatch.Draw(TEXgranParts[4], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.FlipHorizontally, myPart.convertedPosition.Z + 0.03f);

                    if (myPart.type == 10)
                        spriteBatch.Draw(TEXgranParts[5], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.FlipHorizontally, myPart.convertedPosition.Z + 0.04f);

                    if (myPart.type == 11)
                        spriteBatch.Draw(TEXgranParts[6], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.FlipHorizontally, myPart.convertedPosition.Z + 0.05f);

                    //JOGGER

                    if (myPart.type == 12)
                        spriteBatch.Draw(TEXjoggerParts[1], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.FlipHorizontally, myPart.convertedPosition.Z);

                    if (myPart.type == 13)
                        spriteBatch.Draw(TEXjoggerParts[2], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.FlipHorizontally, myPart.convertedPosition.Z + 0.01f);

                    if (myPart.type == 14)
                        spriteBatch.Draw(TEXjoggerParts[3], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.FlipHorizontally, myPart.convertedPosition.Z + 0.02f);

                    if (myPart.type == 15)
                        spriteBatch.Draw(TEXjoggerParts[4], new Vector2(myPart.convertedPosition.X, myPart.convertedPosition.Y), null,
                            myPart.color, myPart.rotation, myPart.origin, myPart.scale, SpriteEffects.FlipHorizontally, myPart.convertedPosition.Z + 0.03f);

                }
                 


            }

        }

        //damage distance calculator
        public float distanceToDamage(Vector3 damagingObjectPos, Vector3 unitPos,int damageRange,int damagePointBlank)
        {
            float damage = 0f;
            // Distance is measured on the X-Z plane only, ignoring height, and the int cast
            // truncates it to a whole number. Example: offsets of 3 on X and 4.5 on Z give about
            // 5.41, which becomes 5. With range 10 and pointBlank 20 the result is (10 - 5) / 10 *
            // 20 = 10.
            float distance = (int)Vector2.Distance(new Vector2(damagingObjectPos.X, damagingObjectPos.Z), new Vector2(unitPos.X, unitPos.Z));
            // A distance equal to or beyond damageRange yields 0. Since the distance is never
            // negative, a damageRange of 0 or less always takes the else branch, so the division
            // below never sees a zero range.
            if (distance < damageRange)
            {
                
                    // Falls off linearly from the full damagePointBlank at distance 0 to 0 at
                    // damageRange. Example: range 10, distance 4 gives (10 - 4) / 5 / 2 = 0.6, and
                    // with pointBlank 20 that is 12 damage.
                    float tempDmg = ((damageRange) - distance) / (damageRange / 2f) / 2f;
                    // The expression above reduces to (range - distance) / range, the fraction of
                    // full damage, which this line scales to the point-blank amount.
                    tempDmg *= damagePointBlank;

                    // Inside the range, range - distance is positive, so tempDmg is positive only
                    // when damagePointBlank is; a zero or negative pointBlank leaves damage at 0.
                    if (tempDmg > 0)
                        damage = tempDmg;

                    
                    
                
                return damage;
            }
            else
                return damage;
        }
     

        #region Object Creation

        /// <summary>
        /// Appends a bench or car to myObjectList for type codes 96 to 99; any other type adds
        /// nothing. Only position.X from the argument is used: benches get a fixed Z of 10 and cars
        /// a random Z. Y keeps whatever a new Object starts with. Each branch also overwrites the
        /// shared myObject field with the new object.
        /// </summary>
        public void createObject(Vector3 position, int type)
        {
            // The three bench codes 96, 97 and 98 differ only in benchType (1, 2, 3) and scale (5,
            // 4, 5).
            if(type == 96)//BENCH 1
            {
                // Object resolves to Geriatrix3D.Object here, not System.Object, because types in
                // the enclosing namespace are found before those imported by using System.
                myObject = new Object();
                myObject.position.X = position.X;
                myObject.position.Z = 10f;
                myObject.isBench = true;
                myObject.benchType = 1;
                myObject.scale = 5f;
                myObjectList.Add(myObject);
            }

            if (type == 97)//BENCH 2
            {
                myObject = new Object();
                myObject.position.X = position.X;
                myObject.position.Z = 10f;
                myObject.isBench = true;
                myObject.benchType = 2;
                myObject.scale = 4f;
                myObjectList.Add(myObject);
            }

            if (type == 98)//BENCH 3
            {
                myObject = new Object();
                myObject.position.X = position.X;
                myObject.position.Z = 10f;
                myObject.isBench = true;
                myObject.benchType = 3;
                myObject.scale = 5f;
                myObjectList.Add(myObject);
            }

            if (type == 99)//CAR
            {
                myObject = new Object();
                myObject.position.X = position.X;
                // Random.Next excludes its upper bound, so Z is a whole number from 20 to 39 and
                // carType runs from 1 to 5.
                myObject.position.Z = randomizer.Next(20,40);
                myObject.isCar = true;
                myObject.carType = randomizer.Next(1,6);
                myObject.scale = 0.8f;
                // facing is 1 or 2, so each car has an even chance of facing either way (rotation 0
                // or Pi).
                int facing = randomizer.Next(1,3);
                if(facing==1)
                    myObject.rotation=0f;
                else
                    myObject.rotation = MathHelper.Pi;

                // Facing only sets rotation; updateObjects ignores rotation, so both facings block
                // the same box.
                myObjectList.Add(myObject);
            }
        }
    
        #endregion

        /// <summary>
        /// Blocks players from walking through cars and benches by snapping them to the edge of an
        /// axis-aligned box around each object on the X-Z plane. The box reaches 9 by 4 units from
        /// the centre for cars and 5 by 2 for benches. A player is moved only while inside a
        /// one-unit band just within an edge; a player deeper inside the box is left where they
        /// are.
        /// </summary>
        public void updateObjects()
        {
            foreach (Geriatrix3D.Object myObject in myObjectList)
            {
                if (myObject.isCar)
                {
                    // Assigning position through the foreach variable compiles only because Player
                    // is a reference type, so the push moves the player held in myPlayerList
                    // directly.
                    foreach (Player tempPlayer in myPlayerList)
                    {
                        // The X sides are checked first. With a car at X 100, Z 30, a player at X
                        // 91.5, Z 31 is within Z 26 to 34 and in the band 91 to 92, so X snaps to
                        // 91; the band 108 to 109 snaps to 109.
                        if (tempPlayer.position.Z > myObject.position.Z - 4f && tempPlayer.position.Z < myObject.position.Z + 4f)
                        {
                            if (tempPlayer.position.X > myObject.position.X - 9f && tempPlayer.position.X < myObject.position.X - 8f)
                            {
                                tempPlayer.position.X = myObject.position.X - 9f;
                            }
                            if (tempPlayer.position.X < myObject.position.X + 9f && tempPlayer.position.X > myObject.position.X + 8f)
                            {
                                tempPlayer.position.X = myObject.position.X + 9f;
                            }
                        }

                        // The Z test runs after any X snap and uses strict comparisons. The player
                        // snapped to X 91 therefore fails X > 91 and is not also pushed on Z, so a
                        // corner resolves on X only.
                        if (tempPlayer.position.X > myObject.position.X - 9f && tempPlayer.position.X < myObject.position.X + 9f)
                        {
                            // For the car example, the band Z 26 to 27 snaps to 26 and the band 33
                            // to 34 snaps to 34.
                            if (tempPlayer.position.Z > myObject.position.Z - 4f && tempPlayer.position.Z < myObject.position.Z - 3f)
                            {
                                tempPlayer.position.Z = myObject.position.Z - 4f;
                            }
                            if (tempPlayer.position.Z < myObject.position.Z + 4f && tempPlayer.position.Z > myObject.position.Z + 3f)
                            {
                                tempPlayer.position.Z = myObject.position.Z + 4f;
                            }
                        }
                    }
                }

                // Benches follow the same pattern with a smaller box: the sides at X ±5 have a
                // band from 4 to 5, and the front and back at Z ±2 have a band from 1 to 2.
                if (myObject.isBench)
                {
                    foreach (Player tempPlayer in myPlayerList)
                    {
                        if (tempPlayer.position.Z > myObject.position.Z - 2f && tempPlayer.position.Z < myObject.position.Z + 2f)
                        {
                            if (tempPlayer.position.X > myObject.position.X - 5f && tempPlayer.position.X < myObject.position.X - 4f)
                            {
                                tempPlayer.position.X = myObject.position.X - 5f;
                            }
                            if (tempPlayer.position.X < myObject.position.X + 5f && tempPlayer.position.X > myObject.position.X + 4f)
                            {
                                tempPlayer.position.X = myObject.position.X + 5f;
                            }
                        }

                        // Unlike the car case, the Z push only applies within X ±4, the inner edge
                        // of the side band, so a player standing in the side band is handled on X
                        // alone.
                        if (tempPlayer.position.X > myObject.position.X - 4f && tempPlayer.position.X < myObject.position.X + 4f)
                        {
                            if (tempPlayer.position.Z > myObject.position.Z - 2f && tempPlayer.position.Z < myObject.position.Z - 1f)
                            {
                                tempPlayer.position.Z = myObject.position.Z - 2f;
                            }
                            if (tempPlayer.position.Z < myObject.position.Z + 2f && tempPlayer.position.Z > myObject.position.Z + 1f)
                            {
                                tempPlayer.position.Z = myObject.position.Z + 2f;
                            }
                        }
                    }

                }
                
            }


        }

      

    }

}
