/*
 * Runs the per-update behaviour of the zombies and the short-lived effects around them: body
 * parts, pickups, blood, dust, explosions, floating messages and gamepad rumble. The jogger, dog
 * and wheelchair updaters each act on one zombie type and only queue finished zombies in
 * myZombieDeleteList. updateGlobalZombies retargets, applies contact damage and obstacle pushes
 * for every type, and is the only method here that empties that queue. Each effect has a create
 * method that appends to its list and an update method that advances every entry, then drops
 * finished ones through a matching delete list, because a List cannot change inside its own
 * foreach.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Geriatrix3D
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Moves every type 3 zombie. It drifts toward its target player's Z and runs along X in
        /// its current direction. It is queued for removal when it dies, or when it is more than 40
        /// units behind the camera on the side it is running toward.
        /// </summary>
        public void updateJoggerZombies()
        {
            foreach (Zombie tempZombie in myZombieList)
            {
                if (tempZombie.type == 3)
                {
                    if (tempZombie.health <= 0)
                    {
                        // hasBody is cleared straight after the break-up, so the four parts and
                        // the queue entry are created only once even if health stays at or below
                        // zero on later calls.
                        if (tempZombie.hasBody == true)
                        {
                            // The scale is set before the parts are made, so each part copies this
                            // value when it is created.
                            tempZombie.scale = 0.0045f;
                            createZombieBodyPart(tempZombie.position, tempZombie.type, 12, tempZombie.direction, new Vector2(TEXzombieGran[1].Width / 2, TEXzombieGran[1].Height), tempZombie.scale);
                            createZombieBodyPart(tempZombie.position, tempZombie.type, 13, tempZombie.direction, new Vector2(TEXzombieGran[1].Width / 2, TEXzombieGran[1].Height), tempZombie.scale);
                            createZombieBodyPart(tempZombie.position, tempZombie.type, 14, tempZombie.direction, new Vector2(TEXzombieGran[1].Width / 2, TEXzombieGran[1].Height), tempZombie.scale);
                            createZombieBodyPart(tempZombie.position, tempZombie.type, 15, tempZombie.direction, new Vector2(TEXzombieGran[1].Width / 2, TEXzombieGran[1].Height), tempZombie.scale);
                            tempZombie.hasBody = false;
                            myZombieDeleteList.Add(tempZombie);
                        }
                    }
                    // Steering only reacts to a living target player; if the target is dead, the
                    // zombie keeps its last direction until updateGlobalZombies moves playerTarget
                    // on.
                    foreach (Player tempPlayer in myPlayerList)
                    {
                        if (tempPlayer.health > 0)
                        {
                            if (tempZombie.playerTarget == tempPlayer.indexNumber)
                            {
                                // The two tests overlap inside a band of plus or minus 2 around
                                // the player's Z and cancel out there. Example: player Z 10,
                                // zombie Z 9 gives 12 > 9 (add) and 8 < 9 (subtract), so there is
                                // no net change. Zombie Z 5 only adds; zombie Z 13 only subtracts.
                                if ((tempPlayer.position.Z + 2) > tempZombie.position.Z)
                                {
                                    tempZombie.position.Z += tempZombie.walkSpeed / 2;
                                }
                                if ((tempPlayer.position.Z - 2) < tempZombie.position.Z)
                                {
                                    tempZombie.position.Z -= tempZombie.walkSpeed / 2;
                                }
                                // Direction flips only when the zombie is more than 6 units past
                                // the player on X. Inside that band it keeps running, so it
                                // overshoots before turning back.
                                if (tempZombie.position.X > (tempPlayer.position.X + 6))
                                {
                                    tempZombie.direction = 1;
                                }
                                if (tempZombie.position.X < (tempPlayer.position.X - 6))
                                {
                                    tempZombie.direction = 2;
                                }
                            }
                        }
                    }
                    // Direction 1 moves toward negative X and direction 2 toward positive X; any
                    // other value leaves the zombie still and un-animated here.
                    if (tempZombie.direction == 1)
                    {
                        updateZombieFrames(tempZombie, false, 1, 8, 6);
                        tempZombie.position.X -= tempZombie.walkSpeed;
                        if (tempZombie.position.X < fpsCam.cameraPosition.X - 40)
                        {
                            myZombieDeleteList.Add(tempZombie);
                        }
                    }
                    if (tempZombie.direction == 2)
                    {
                        updateZombieFrames(tempZombie, false, 1, 8, 6);
                        tempZombie.position.X += tempZombie.walkSpeed;
                        if (tempZombie.position.X > fpsCam.cameraPosition.X + 40)
                        {
                            myZombieDeleteList.Add(tempZombie);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Drives every living type 4 zombie. It switches between wandering toward a random
        /// targetPosition and charging its target player at triple speed. It drops legs at health
        /// thresholds, breaks into four parts on death, and steps its attack animation while
        /// biting.
        /// </summary>
        public void updateDogZombies()
        {
            foreach (Zombie tempZombie in myZombieList)
            {
                if (tempZombie.type == 4 && tempZombie.hasBody == true)
                {
                    // Keeps dogs at Z 10 or more; the random wander target chosen below can still
                    // be as low as 6, so the Z drift then pushes against this floor.
                    if (tempZombie.position.Z < 10)
                    {
                        tempZombie.position.Z = 10;
                    }
                    foreach(Player tempPlayer in myPlayerList)
                    {
                        if (tempZombie.playerTarget == tempPlayer.indexNumber)
                        {
                            // Coming within 4 units of the target player starts both an attack and
                            // a charge. Moving away clears only isAttacking, so the dog keeps
                            // charging after its target.
                            if (Vector3.Distance(tempZombie.position, tempPlayer.position) < 4)
                            {
                                tempZombie.isAttacking = true;
                                tempZombie.isCharging = true;
                            }
                            else
                            {
                                tempZombie.isAttacking = false;
                            }
                        }
                    }

                    // A dog that is charging and attacking at once matches neither inner branch,
                    // so it holds its position while biting.
                    if (tempZombie.isCharging == true)
                    {
                        if (tempZombie.isAttacking == false)
                        {
                            // chargeTimer counts updates spent charging without biting. Once it
                            // passes chargeDuration, the charge ends and a new wander target is
                            // picked.
                            tempZombie.chargeTimer += 1;
                            if (tempZombie.chargeTimer > tempZombie.chargeDuration)
                            {
                                tempZombie.chargeTimer = 0;
                                tempZombie.isCharging = false;
                                // Random.Next excludes its upper bound. X lands from position.X -
                                // 10 up to position.X + 9 after the int cast truncates, and Z
                                // lands from 6 to 29.
                                tempZombie.targetPosition.X = randomizer.Next((int)tempZombie.position.X - 10, (int)tempZombie.position.X + 10);
                                tempZombie.targetPosition.Z = randomizer.Next(6, 30);
                            }

                            // This is the same steering as the joggers. It still runs in the
                            // update where the charge has just ended, so the dog steers once more
                            // before wandering.
                            foreach (Player tempPlayer in myPlayerList)
                            {
                                if (tempPlayer.health > 0)
                                {
                                    if (tempZombie.playerTarget == tempPlayer.indexNumber)
                                    {
                                        if ((tempPlayer.position.Z + 2) > tempZombie.position.Z)
                                        {
                                            tempZombie.position.Z += tempZombie.walkSpeed / 2;
                                        }
                                        if ((tempPlayer.position.Z - 2) < tempZombie.position.Z)
                                        {
                                            tempZombie.position.Z -= tempZombie.walkSpeed / 2;
                                        }
                                        if (tempZombie.position.X > (tempPlayer.position.X + 6))
                                        {
                                            tempZombie.direction = 1;
                                        }
                                        if (tempZombie.position.X < (tempPlayer.position.X - 6))
                                        {
                                            tempZombie.direction = 2;
                                        }
                                    }
                                }
                            }
                            // Resetting attackFrame while moving makes the next bite start from
                            // its first animation frame.
                            tempZombie.attackFrame = 1;
                            if (tempZombie.direction == 1)
                            {
                                // The charging branch differs from the walking branch by 3 instead
                                // of 6 as the last animation argument, triple walkSpeed, and a
                                // wider 45-unit removal distance.
                                updateZombieFrames(tempZombie, false, 1, 9, 3);
                                tempZombie.position.X -= tempZombie.walkSpeed * 3;
                                if (tempZombie.position.X < fpsCam.cameraPosition.X - 45)
                                {
                                    myZombieDeleteList.Add(tempZombie);
                                }
                            }
                            if (tempZombie.direction == 2)
                            {
                                updateZombieFrames(tempZombie, false, 1, 9, 3);
                                tempZombie.position.X += tempZombie.walkSpeed * 3;
                                if (tempZombie.position.X > fpsCam.cameraPosition.X + 45)
                                {
                                    myZombieDeleteList.Add(tempZombie);
                                }
                            }
                        }
                    }
                    else if(tempZombie.isCharging == false)
                    {
                        // While wandering, the dog eases toward targetPosition.Z with the same
                        // plus-or-minus-2 band as the player steering, and keeps its current X
                        // direction.
                        if ((tempZombie.targetPosition.Z + 2) > tempZombie.position.Z)
                        {
                            tempZombie.position.Z += tempZombie.walkSpeed / 2;
                        }
                        if ((tempZombie.targetPosition.Z - 2) < tempZombie.position.Z)
                        {
                            tempZombie.position.Z -= tempZombie.walkSpeed / 2;
                        }
                        // Random.Next(1, 200) yields 1 to 199, so a wandering dog has a 1-in-199
                        // chance per update to start a charge.
                        int doCharge = randomizer.Next(1, 200);
                        if (doCharge == 10)
                        {
                            tempZombie.isCharging = true;
                        }
                        tempZombie.attackFrame = 1;
                        if (tempZombie.direction == 1)
                        {
                            updateZombieFrames(tempZombie, false, 1, 9, 6);
                            tempZombie.position.X -= tempZombie.walkSpeed;
                            if (tempZombie.position.X < fpsCam.cameraPosition.X - 40)
                            {
                                myZombieDeleteList.Add(tempZombie);
                            }
                        }
                        if (tempZombie.direction == 2)
                        {
                            updateZombieFrames(tempZombie, false, 1, 9, 6);
                            tempZombie.position.X += tempZombie.walkSpeed;
                            if (tempZombie.position.X > fpsCam.cameraPosition.X + 40)
                            {
                                myZombieDeleteList.Add(tempZombie);
                            }
                        }
                    }


                    // The leg flags are cleared whether or not a part was spawned, so each leg
                    // breaks off once. Health below 40 loses the back-left leg; below 20 also
                    // loses the front-right leg.
                    if (tempZombie.health < 40)
                    {
                        if (tempZombie.hasBackLeftLeg == true)
                        {
                            // For dogs the zombieType argument is the same as the part type.
                            // Dog part types are 2 to 5.
                            createZombieBodyPart(tempZombie.position, 2, 2, tempZombie.direction, new Vector2(TEXzombieDogBackLeft[1].Width / 2, TEXzombieDogBackLeft[1].Height / 2), tempZombie.scale);
                        }
                        tempZombie.hasBackLeftLeg = false;
                    }
                    if (tempZombie.health < 20)
                    {
                        if (tempZombie.hasFrontRightLeg == true)
                        {
                            createZombieBodyPart(tempZombie.position, 3, 3, tempZombie.direction, new Vector2(TEXzombieDogFrontRight[1].Width / 2, TEXzombieDogFrontRight[1].Height / 2), tempZombie.scale);
                        }
                        tempZombie.hasFrontRightLeg = false;
                    }

                    if (tempZombie.health <= 0)
                    {
                        // Random.Next(1, 4) picks sound index 1, 2 or 3.
                        FXdogDie[randomizer.Next(1, 4)].Play();
                        tempZombie.hasBackLeftLeg = false;
                        tempZombie.hasBackRightLeg = false;
                        tempZombie.hasFrontLeftLeg = false;
                        tempZombie.hasFrontRightLeg = false;
                        tempZombie.hasHead = false;
                        tempZombie.numberOfTears = 0;
                        tempZombie.hasBody = false;
                        createZombieBodyPart(tempZombie.position, 2, 2, tempZombie.direction, new Vector2(TEXzombieDogBackLeft[1].Width / 2, TEXzombieDogBackLeft[1].Height / 2), tempZombie.scale);
                        createZombieBodyPart(tempZombie.position, 3, 3, tempZombie.direction, new Vector2(TEXzombieDogFrontRight[1].Width / 2, TEXzombieDogFrontRight[1].Height / 2), tempZombie.scale);
                        createZombieBodyPart(tempZombie.position, 4, 4, tempZombie.direction, new Vector2(TEXzombieDogHead.Width / 2, TEXzombieDogHead.Height / 2), tempZombie.scale);
                        createZombieBodyPart(tempZombie.position, 5, 5, tempZombie.direction, new Vector2(TEXzombieDogBody.Width / 2, TEXzombieDogBody.Height / 2), tempZombie.scale);
                        myZombieDeleteList.Add(tempZombie);
                    }

                    // attackFrame advances once every 4 updates, because the timer must exceed 3.
                    // It cycles 1 to 8, so a full bite loop takes 32 updates.
                    if (tempZombie.isAttacking == true)
                    {
                        tempZombie.attackTimer += 1;
                        if (tempZombie.attackTimer > 3)
                        {
                            tempZombie.attackTimer = 0;
                            tempZombie.attackFrame += 1;
                            if (tempZombie.attackFrame > 8)
                            {
                                tempZombie.attackFrame = 1;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs for all zombie types. It moves zombies off dead or inactive target players, applies
        /// contact damage to players who are not already injured, pushes zombies out of parked cars
        /// and players out of benches, and finally removes every zombie queued by any updater.
        /// </summary>
        public void updateGlobalZombies()
        {
            foreach (Zombie tempZombie in myZombieList)
            {
                foreach (Player tempPlayer in myPlayerList)
                {
                    // A zombie aimed at a dead or inactive player moves to the next index,
                    // wrapping from manager.playersJoined back to 1. Example: with 2 players
                    // joined and target 2 dead, it becomes 3, then wraps to 1. Because the scan
                    // continues, it can step more than once in one call.
                    if (tempPlayer.isActive == false || tempPlayer.health <= 0)
                    {
                        if (tempZombie.playerTarget == tempPlayer.indexNumber)
                        {
                            tempZombie.playerTarget += 1;
                            if (tempZombie.playerTarget > manager.playersJoined)
                            {
                                tempZombie.playerTarget = 1;
                            }
                        }
                    }
                }
            }
            foreach (Player tempPlayer in myPlayerList)
            {
                // injury is tested once, before the zombie loop. Several zombies in range can
                // therefore each deal their damage to the same player in one call.
                if (tempPlayer.injury == false && tempPlayer.health > 0)
                {
                    foreach (Zombie tempZombie in myZombieList)
                    {
                        if (tempZombie.type == 1)
                        {
                            if (Vector3.Distance(tempPlayer.position, tempZombie.position) < 2)
                            {
                                // createVibration only assigns fields, so the second call replaces
                                // the first and only the later settings take effect.
                                createVibration(tempPlayer.indexNumber, 10, 1.0f, 0.0f);
                                createVibration(tempPlayer.indexNumber, 10, 1.0f, 0.0f);
                                tempPlayer.markerColor.A = 250;
                                tempPlayer.injury = true;
                                // Type 1 zombies hit for 10 while they still have a body and 5
                                // without one, within 2 units.
                                if (tempZombie.hasBody == true)
                                {
                                    tempPlayer.health -= 10;
                                }
                                if (tempZombie.hasBody == false)
                                {
                                    tempPlayer.health -= 5;
                                }
                                // Random.Next(1, 7) picks pain sound index 1 to 6.
                                FXpain[randomizer.Next(1, 7)].Play();
                            }
                        }
                        if (tempZombie.type == 2)
                        {
                            if (Vector3.Distance(tempPlayer.position, tempZombie.position) < 4)
                            {
                                // Here the second call replaces the 20-update, 0.5/0.2 rumble with
                                // a 10-update, full-left-motor one.
                                createVibration(tempPlayer.indexNumber, 20, 0.5f, 0.2f);
                                createVibration(tempPlayer.indexNumber, 10, 1.0f, 0.0f);
                                tempPlayer.markerColor.A = 250;
                                tempPlayer.injury = true;
                                tempPlayer.health -= 20;
                                FXpain[randomizer.Next(1, 7)].Play();
                            }
                        }
                        if (tempZombie.type == 3)
                        {
                            if (Vector3.Distance(tempPlayer.position, tempZombie.position) < 3)
                            {
                                createVibration(tempPlayer.indexNumber, 10, 1.0f, 0.2f);
                                createVibration(tempPlayer.indexNumber, 10, 1.0f, 0.0f);
                                tempPlayer.markerColor.A = 250;
                                tempPlayer.injury = true;
                                tempPlayer.health -= 12;
                                FXpain[randomizer.Next(1, 7)].Play();
                            }
                        }
                        // A dog within 4 units bites for 5 and marks itself attacking.
                        // updateDogZombies recomputes isAttacking from the distance to the dog's
                        // own target player, so the flag can be cleared there.
                        if (tempZombie.type == 4)
                        {
                            if (Vector3.Distance(tempPlayer.position, tempZombie.position) < 4)
                            {
                                createVibration(tempPlayer.indexNumber, 30, 0.5f, 0.2f);
                                tempPlayer.markerColor.A = 250;
                                FXdogAttack[randomizer.Next(1,4)].Play();
                                tempPlayer.injury = true;
                                tempZombie.isAttacking = true;
                                tempPlayer.health -= 5;
                                FXpain[randomizer.Next(1, 7)].Play();
                            }
                        }
                    }
                }
            }
            foreach (Zombie tempZombie in myZombieList)
            {
                foreach (Object tempObject in myObjectList)
                {
                    if (tempObject.isCar == true)
                    {
                        // Only cars with Y below 3 block zombies, so raised cars let them pass
                        // underneath.
                        if (tempObject.position.Y < 3)
                        {
                            if (tempZombie.position.Z > (tempObject.position.Z - 4) && tempZombie.position.Z < (tempObject.position.Z + 4))
                            {
                                // The push acts only on a 1-unit strip just inside each X edge of
                                // the 18-by-8 car box. Example: car X 20, zombie X 11.5, Z within
                                // range gives 11 < 11.5 < 12, so X snaps to 11. A zombie deeper
                                // inside is not moved.
                                if (tempZombie.position.X > (tempObject.position.X - 9) && tempZombie.position.X < (tempObject.position.X - 8))
                                {
                                    tempZombie.position.X = tempObject.position.X - 9;
                                }
                                if (tempZombie.position.X < (tempObject.position.X + 9) && tempZombie.position.X > (tempObject.position.X + 8))
                                {
                                    tempZombie.position.X = tempObject.position.X + 9;
                                }
                            }
                            // The Z edges work the same way, with 1-unit strips just inside Z - 4
                            // and Z + 4, snapping out to the edge.
                            if (tempZombie.position.X > (tempObject.position.X - 9) && tempZombie.position.X < (tempObject.position.X + 9))
                            {
                                if (tempZombie.position.Z > (tempObject.position.Z - 4) && tempZombie.position.Z < (tempObject.position.Z - 3))
                                {
                                    tempZombie.position.Z = tempObject.position.Z - 4;
                                }
                                if (tempZombie.position.Z < (tempObject.position.Z + 4) && tempZombie.position.Z > (tempObject.position.Z + 3))
                                {
                                    tempZombie.position.Z = tempObject.position.Z + 4;
                                }
                            }
                        }
                    }
                    if (tempObject.isBench == true)
                    {
                        if (tempObject.position.Y < 3)
                        {
                            // Benches push players, not zombies, inside a 10-by-4 box with 1-unit
                            // edge strips. This sits inside the zombie loop, so it repeats once
                            // per zombie and does not run while myZombieList is empty.
                            foreach (Player tempPlayer in myPlayerList)
                            {
                                if (tempPlayer.position.Z > (tempObject.position.Z - 2) && tempPlayer.position.Z < (tempObject.position.Z + 2))
                                {
                                    if (tempPlayer.position.X > (tempObject.position.X - 5) && tempPlayer.position.X < (tempObject.position.X - 4))
                                    {
                                        tempPlayer.position.X = tempObject.position.X - 5;
                                    }
                                    if (tempPlayer.position.X < (tempObject.position.X + 5) && tempPlayer.position.X > (tempObject.position.X + 4))
                                    {
                                        tempPlayer.position.X = tempObject.position.X + 5;
                                    }
                                }
                                if (tempPlayer.position.X > (tempObject.position.X - 4) && tempPlayer.position.X < (tempObject.position.X + 4))
                                {
                                    if (tempPlayer.position.Z > (tempObject.position.Z - 2) && tempPlayer.position.Z < (tempObject.position.Z - 1))
                                    {
                                        tempPlayer.position.Z = tempObject.position.Z - 2;
                                    }
                                    if (tempPlayer.position.Z < (tempObject.position.Z + 2) && tempPlayer.position.Z > (tempObject.position.Z + 1))
                                    {
                                        tempPlayer.position.Z = tempObject.position.Z + 2;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Removal happens here, after all loops over myZombieList have finished. Removing
            // during those loops would make their enumerators throw.
            if (myZombieDeleteList.Count > 0)
            {
                foreach (Zombie tempZombie in myZombieDeleteList)
                {
                    // Dogs are left out because updateDogZombies plays its own death sound. Types
                    // 1 to 3 play a random sound, index 1 to 5, even when they were queued for
                    // leaving the screen.
                    if (tempZombie.type == 1 || tempZombie.type == 2 || tempZombie.type == 3)
                    {
                        FXzombieDie[randomizer.Next(1, 6)].Play();
                    }
                    myZombieList.Remove(tempZombie);
                }
                myZombieDeleteList.Clear();
            }
        }
        /// <summary>
        /// Animates the throw of each type 5 zombie and launches one projectile per throw cycle.
        /// This method does not move the zombie; it is queued for removal once more than 40 units
        /// behind the camera on negative X.
        /// </summary>
        public void updateWheelChairZombies()
        {
            foreach (Zombie tempZombie in myZombieList)
            {
                if (tempZombie.type == 5)
                {
                    tempZombie.throwTimer += 1;
                    // After throwTimer passes throwSpeed, the frame advances once every 4 updates.
                    // Passing frame 5 wraps back to 1 and restarts the wait before the next throw.
                    if (tempZombie.throwTimer > tempZombie.throwSpeed)
                    {
                        tempZombie.frameTimer += 1;
                        if (tempZombie.frameTimer > 3)
                        {
                            tempZombie.frameTimer = 0;
                            tempZombie.frame += 1;
                            // frame changes only when frameTimer rolls over, so frame 3 is reached
                            // once per cycle and fires exactly one bullet.
                            if (tempZombie.frame == 3)
                            {
                                FXzing.Play();
                                createZombieBullet(tempZombie.position);
                            }
                            if (tempZombie.frame > 5)
                            {
                                tempZombie.frame = 1;
                                tempZombie.frameTimer = 0;
                                tempZombie.throwTimer = 0;
                            }
                        }
                    }
                    // Only the negative-X side is checked here.
                    if (tempZombie.position.X < fpsCam.cameraPosition.X - 40)
                    {
                        myZombieDeleteList.Add(tempZombie);
                    }
                }
            }
        }
        /// <summary>
        /// bodyPartType selects the texture origin. The origin argument is overwritten for part
        /// types 1 to 15, and any other value keeps it.
        /// </summary>
        public void createZombieBodyPart(Vector3 position, int zombieType, int bodyPartType, int direction, Vector2 origin, float scale)
        {
            // The shared zombieBodyPart field is replaced on every call; the list keeps each
            // created part.
            zombieBodyPart = new ZombieBodyPart();
            zombieBodyPart.position = position;
            zombieBodyPart.zombieType = zombieType;
            zombieBodyPart.type = bodyPartType;
            zombieBodyPart.direction = direction;
            // Random.Next excludes its upper bound, so the starting tilt is -0.10 to 0.09 and the
            // spin per update is -0.20 to 0.19.
            zombieBodyPart.rotation = randomizer.Next(-10, 10) / 100.0f;
            zombieBodyPart.rotationSpeed = randomizer.Next(-20, 20) / 100.0f;
            zombieBodyPart.scale = scale;

            // Each part type picks the centre of its texture as origin. Types 6 to 15 use half the
            // width for both X and Y.
            if (bodyPartType == 1)
            {
                zombieBodyPart.origin = new Vector2(TEXzombieSkateboardTop.Width / 2, TEXzombieSkateboardTop.Height / 2);
            }
            if (bodyPartType == 2)
            {
                zombieBodyPart.origin = new Vector2(TEXzombieDogBackLeft[1].Width / 2, TEXzombieDogBackLeft[1].Height / 2);
            }
            if (bodyPartType == 3)
            {
                zombieBodyPart.origin = new Vector2(TEXzombieDogFrontRight[1].Width / 2, TEXzombieDogFrontRight[1].Height / 2);
            }
            if (bodyPartType == 4)
            {
                zombieBodyPart.origin = new Vector2(TEXzombieDogHead.Width / 2, TEXzombieDogHead.Height / 2);
            }
            if (bodyPartType == 5)
            {
                zombieBodyPart.origin = new Vector2(TEXzombieDogBody.Width / 2, TEXzombieDogBody.Height / 2);
            }
            if (bodyPartType == 6)
            {
                zombieBodyPart.origin = new Vector2(TEXgranParts[1].Width / 2, TEXgranParts[1].Width / 2);
            }
            if (bodyPartType == 7)
            {
                zombieBodyPart.origin = new Vector2(TEXgranParts[2].Width / 2, TEXgranParts[2].Width / 2);
            }
            if (bodyPartType == 8)
            {
                zombieBodyPart.origin = new Vector2(TEXgranParts[3].Width / 2, TEXgranParts[3].Width / 2);
            }
            if (bodyPartType == 9)
            {
                zombieBodyPart.origin = new Vector2(TEXgranParts[4].Width / 2, TEXgranParts[4].Width / 2);
            }
            if (bodyPartType == 10)
            {
                zombieBodyPart.origin = new Vector2(TEXgranParts[5].Width / 2, TEXgranParts[5].Width / 2);
            }
            if (bodyPartType == 11)
            {
                zombieBodyPart.origin = new Vector2(TEXgranParts[6].Width / 2, TEXgranParts[6].Width / 2);
            }
            if (bodyPartType == 12)
            {
                zombieBodyPart.origin = new Vector2(TEXjoggerParts[1].Width / 2, TEXjoggerParts[1].Width / 2);
            }
            if (bodyPartType == 13)
            {
                zombieBodyPart.origin = new Vector2(TEXjoggerParts[2].Width / 2, TEXjoggerParts[2].Width / 2);
            }
            if (bodyPartType == 14)
            {
                zombieBodyPart.origin = new Vector2(TEXjoggerParts[3].Width / 2, TEXjoggerParts[3].Width / 2);
            }
            if (bodyPartType == 15)
            {
                zombieBodyPart.origin = new Vector2(TEXjoggerParts[4].Width / 2, TEXjoggerParts[4].Width / 2);
            }

            // Direction 1 and 2 both launch the part upward at 20 to 49 divided by 150, about
            // 0.133 to 0.327. Other directions leave speed.Y at its default. speed.X is not set
            // here.
            if (direction == 2)
            {
                zombieBodyPart.speed.Y = randomizer.Next(20, 50) / 150.0f;
            }
            if (direction == 1)
            {
                zombieBodyPart.speed.Y = randomizer.Next(20, 50) / 150.0f;
            }
            myZombieBodyPartList.Add(zombieBodyPart);
        }
        /// <summary>
        /// Moves each flying body part with spin, horizontal speed and gravity. When a part drops
        /// below Y 0 it lands and freezes there, then fades out and is removed once its alpha
        /// reaches zero.
        /// </summary>
        public void updateZombieBodyParts()
        {
            foreach (ZombieBodyPart tempZombieBodyPart in myZombieBodyPartList)
            {
                tempZombieBodyPart.rotation += tempZombieBodyPart.rotationSpeed;
                tempZombieBodyPart.position.X += tempZombieBodyPart.speed.X;
                tempZombieBodyPart.position.Y += tempZombieBodyPart.speed.Y;
                // Gravity is subtracted after the move, so it first shows in the position on the
                // next call.
                tempZombieBodyPart.speed.Y -= tempZombieBodyPart.gravity;

                // Drag moves X and Z speed toward zero by 0.01 per update. It does not clamp at
                // zero, so a small speed such as 0.005 flips sign each update instead of settling.
                if (tempZombieBodyPart.speed.X > 0)
                {
                    tempZombieBodyPart.speed.X -= 0.01f;
                }
                if (tempZombieBodyPart.speed.X < 0)
                {
                    tempZombieBodyPart.speed.X += 0.01f;
                }
                if (tempZombieBodyPart.speed.Z > 0)
                {
                    tempZombieBodyPart.speed.Z -= 0.01f;
                }
                if (tempZombieBodyPart.speed.Z < 0)
                {
                    tempZombieBodyPart.speed.Z += 0.01f;
                }
                // Landing clamps the part to Y 0 and zeroes all motion, so it stays below the
                // threshold and keeps fading on each later call.
                if (tempZombieBodyPart.position.Y < 0)
                {
                    tempZombieBodyPart.rotationSpeed = 0;
                    tempZombieBodyPart.position.Y = 0;
                    tempZombieBodyPart.speed.X = 0;
                    tempZombieBodyPart.speed.Y = 0;
                    tempZombieBodyPart.speed.Z = 0;
                    // A is a byte and drops by one per update, so a landed part with alpha N is
                    // removed N updates later, once A reaches exactly 0.
                    tempZombieBodyPart.color.A -= 1;
                    if (tempZombieBodyPart.color.A <= 0)
                    {
                        myZombieBodyPartDeleteList.Add(tempZombieBodyPart);
                    }
                }
            }
            if (myZombieBodyPartDeleteList.Count > 0)
            {
                foreach (ZombieBodyPart tempZombieBodyPart in myZombieBodyPartDeleteList)
                {
                    myZombieBodyPartList.Remove(tempZombieBodyPart);
                }
                myZombieBodyPartDeleteList.Clear();
            }
        }
        /// <summary>
        /// type indexes TEXpickup directly, so it must be a valid index of that array.
        /// </summary>
        public void createPickup(int type, Vector3 position)
        {
            pickup = new Pickup();
            pickup.type = type;
            pickup.position = position;
            pickup.color = Color.White;
            pickup.scale = 0.02f;
            pickup.origin.X = TEXpickup[type].Width / 2;
            pickup.origin.Y = TEXpickup[type].Height / 2;
            myPickupList.Add(pickup);
        }
        /// <summary>
        /// Hands out pickups to nearby players and shrinks collected ones until they vanish.
        /// </summary>
        public void updatePickups()
        {
            foreach (Pickup tempPickup in myPickupList)
            {
                // hasBeenPickedUp is checked outside the player loop, so if two players are within
                // 3 units in the same update, both receive the pickup.
                if (tempPickup.hasBeenPickedUp == false)
                {
                    foreach (Player tempPlayer in myPlayerList)
                    {
                        if (Vector3.Distance(tempPlayer.convertedPosition, tempPickup.convertedPosition) < 3)
                        {
                            FXswitchWeapon.Play();
                            tempPickup.hasBeenPickedUp = true;
                            // Types below 10 set the weapon number and type 10 adds
                            // mediKitHealthValue with no cap here. Higher types are only marked as
                            // collected.
                            if (tempPickup.type < 10)
                            {
                                tempPlayer.currentWeapon = tempPickup.type;
                            }
                            else if (tempPickup.type == 10)
                            {
                                tempPlayer.health += tempPickup.mediKitHealthValue;
                            }
                        }
                    }
                }
                else if (tempPickup.hasBeenPickedUp == true)
                {
                    // With amount 0.2, SmoothStep moves 0.2 × 0.2 × (3 - 0.4) = 0.104 of the way
                    // to 0, so scale shrinks by about 10.4% per update. From 0.02 it falls below
                    // 0.001 after about 28 updates.
                    tempPickup.scale = MathHelper.SmoothStep(tempPickup.scale, 0, 0.2f);
                    if (tempPickup.scale <= 0.001f)
                    {
                        myPickupDeleteList.Add(tempPickup);
                    }
                }      
            }
            if (myPickupDeleteList.Count > 0)
            {
                foreach (Pickup tempPickup in myPickupDeleteList)
                {
                    myPickupList.Remove(tempPickup);
                }
                myPickupDeleteList.Clear();
            }
        }
        /// <summary>
        /// Stores a rumble request for players 1 to 4 in manager, replacing any rumble still
        /// running for that player. Other player numbers are ignored. updateVibration plays it
        /// back.
        /// </summary>
        public void createVibration(int player, int duration, float vibeLeft, float vibeRight)
        {
            if (player == 1)
            {
                manager.vibe1Duration = duration;
                manager.vibe1Left = vibeLeft;
                manager.vibe1Right = vibeRight;
            }
            if (player == 2)
            {
                manager.vibe2Duration = duration;
                manager.vibe2Left = vibeLeft;
                manager.vibe2Right = vibeRight;
            }
            if (player == 3)
            {
                manager.vibe3Duration = duration;
                manager.vibe3Left = vibeLeft;
                manager.vibe3Right = vibeRight;
            }
            if (player == 4)
            {
                manager.vibe4Duration = duration;
                manager.vibe4Left = vibeLeft;
                manager.vibe4Right = vibeRight;
            }
        }
        /// <summary>
        /// Each call sends all four pads their stored motor strengths while duration remains,
        /// counting it down by one, and sends 0, 0 once it reaches zero. A duration of 10 therefore
        /// rumbles for 10 calls.
        /// </summary>
        public void updateVibration()
        {
            if (manager.vibe1Duration > 0)
            {
                manager.vibe1Duration--;
                GamePad.SetVibration(manager.vibe1, manager.vibe1Left, manager.vibe1Right);
            }
            else GamePad.SetVibration(manager.vibe1, 0, 0);
            if (manager.vibe2Duration > 0)
            {
                manager.vibe2Duration--;
                GamePad.SetVibration(manager.vibe2, manager.vibe2Left, manager.vibe2Right);
            }
            else GamePad.SetVibration(manager.vibe2, 0, 0);
            if (manager.vibe3Duration > 0)
            {
                manager.vibe3Duration--;
                GamePad.SetVibration(manager.vibe3, manager.vibe3Left, manager.vibe3Right);
            }
            else GamePad.SetVibration(manager.vibe3, 0, 0);
            if (manager.vibe4Duration > 0)
            {
                manager.vibe4Duration--;
                GamePad.SetVibration(manager.vibe4, manager.vibe4Left, manager.vibe4Right);
            }
            else GamePad.SetVibration(manager.vibe4, 0, 0);
        }
        /// <summary>
        /// Spawns a spray of 20 droplets, aimed along rotation for direction 1 and reversed by π
        /// for direction 2. Other directions keep each droplet's default rotation.
        /// </summary>
        public void createBlood(Vector3 position, int direction, float rotation, float speed)
        {
            for (int i = 0; i < 20; i++)
            {
                blood = new Blood();
                // Random.Next(-10, 10) / 10 spreads the droplets from -1.0 to 0.9 units around the
                // hit on X and Z.
                blood.position.X = position.X + (randomizer.Next(-10, 10) / 10.0f);
                blood.position.Z = position.Z + (randomizer.Next(-10, 10) / 10.0f);
                blood.origin.X = TEXblood.Width / 2;
                blood.origin.Y = TEXblood.Height / 2;
                // Speed runs from 0.02 to 0.198. fallSpeed runs from -0.1 to -0.002; being
                // negative, it makes updateBlood lift the droplets at first.
                blood.speed = randomizer.Next(10, 100) / 500.0f;
                blood.fallSpeed = randomizer.Next(-50, 0) / 500.0f;
                blood.direction = direction;
                if (direction == 1)
                {
                    // Each droplet leaves within about plus or minus 0.1 radians of the given
                    // angle.
                    blood.rotation = rotation + randomizer.Next(-100, 100) / 1000.0f;
                }
                if (direction == 2)
                {
                    blood.rotation = rotation + MathHelper.Pi + randomizer.Next(-100, 100) / 1000.0f;
                }
                blood.position.Y = position.Y;
                blood.scale = 0.05f;
                // updateBlood lowers alpha by 1 per call, so starting at 100 each droplet lasts
                // 100 updates.
                blood.color = new Color(255, 255, 255, 100);
                myBloodList.Add(blood);
            }
        }
        /// <summary>
        /// Moves each droplet along its angle in the X-Y plane and lets gravity build up through
        /// fallSpeed. Droplets are removed once fully faded.
        /// </summary>
        public void updateBlood()
        {
            foreach (Blood tempBlood in myBloodList)
            {

                tempBlood.position.X += (float)Math.Cos(tempBlood.rotation) * tempBlood.speed;
                tempBlood.position.Y += (float)Math.Sin(tempBlood.rotation) * tempBlood.speed;
                // fallSpeed grows by 0.01 per update. Example: a droplet starting at -0.1 rises
                // for about 10 updates before it starts to fall.
                tempBlood.position.Y -= tempBlood.fallSpeed;
                tempBlood.fallSpeed += 0.01f;
                tempBlood.color.A -= 1;
                if (tempBlood.color.A < 1)
                {
                    myBloodDeleteList.Add(tempBlood);
                }
            }
            if (myBloodDeleteList.Count > 0)
            {
                foreach (Blood tempBlood in myBloodDeleteList)
                {
                    myBloodList.Remove(tempBlood);
                }
                myBloodDeleteList.Clear();
            }
        }
        /// <summary>
        /// Spawns one dust puff near the position. Type 2 can rise faster than type 1; any other
        /// type leaves position, speed and colour at their defaults.
        /// </summary>
        public void createDust(Vector3 position, int type)
        {
            dust = new Dust();
            if (type == 1)
            {
                dust.position.X = position.X + randomizer.Next(-2, 2);
                dust.position.Z = position.Z + randomizer.Next(-2, 2);
                // Random.Next(0, 1) always returns 0, so puffs start at Y 0.
                dust.position.Y = randomizer.Next(0, 1);
                // Random.Next(-2, 2) gives -2 to 1, so the offsets are -2 to 1 and the sideways
                // speeds are -0.4 to 0.2.
                dust.speed.X = randomizer.Next(-2, 2) / 5.0f;
                // Type 1 rises at 0.2 or 0.4. Type 2, with upper bound 4, can also rise at 0.6.
                dust.speed.Y = randomizer.Next(1, 3) / 5.0f;
                dust.speed.Z = randomizer.Next(-2, 2) / 5.0f;
                dust.color = Color.White;
                dust.color.A = 150;
            }
            if (type == 2)
            {
                dust.position.X = position.X + randomizer.Next(-2, 2);
                dust.position.Z = position.Z + randomizer.Next(-2, 2);
                dust.position.Y = randomizer.Next(0, 1);
                dust.speed.X = randomizer.Next(-2, 2) / 5.0f;
                dust.speed.Y = randomizer.Next(1, 4) / 5.0f;
                dust.speed.Z = randomizer.Next(-2, 2) / 5.0f;
                dust.color = Color.White;
                dust.color.A = 150;
            }
            // The starting rotation ranges from -10.0 to 9.9 radians.
            dust.rotation = randomizer.Next(-100, 100) / 10.0f;
            dust.scale = 0.005f;
            dust.origin.X = TEXdust.Width / 2;
            dust.origin.Y = TEXdust.Height / 2;
            myDustList.Add(dust);
        }
        /// <summary>
        /// Drifts each puff with drag on X and Z and a steady downward pull on Y, grows it and
        /// fades it. Nothing stops a puff from sinking below Y 0.
        /// </summary>
        public void updateDust()
        {
            foreach (Dust tempDust in myDustList)
            {
                tempDust.position.X += tempDust.speed.X;
                tempDust.position.Y += tempDust.speed.Y;
                tempDust.position.Z += tempDust.speed.Z;
                if (tempDust.speed.X > 0)
                {
                    tempDust.speed.X -= 0.01f;
                }
                if (tempDust.speed.X < 0)
                {
                    tempDust.speed.X += 0.01f;
                }
                if (tempDust.speed.Z > 0)
                {
                    tempDust.speed.Z -= 0.01f;
                }
                if (tempDust.speed.Z < 0)
                {
                    tempDust.speed.Z += 0.01f;
                }
                // Upward speed drops by 0.01 per update, so a puff rising at 0.2 peaks after 20
                // updates and then sinks.
                tempDust.speed.Y -= 0.01f;
                // Starting at alpha 150 and scale 0.005, a puff is removed after 150 updates,
                // having grown to 0.305.
                tempDust.scale += 0.002f;
                tempDust.color.A -= 1;
                if (tempDust.color.A < 1)
                {
                    myDustDeleteList.Add(tempDust);
                }
            }
            if (myDustDeleteList.Count > 0)
            {
                foreach (Dust tempDust in myDustDeleteList)
                {
                    myDustList.Remove(tempDust);
                }
                myDustDeleteList.Clear();
            }
        }
        /// <summary>
        /// Plays the blast, adds an explosion effect starting at animation frame 3, and damages
        /// every zombie by an amount distanceToDamage computes from the two positions.
        /// </summary>
        public void createExplosion(Vector3 position, float scale)
        {
            FXexplosion.Play();
            explosion = new Explosion();
            explosion.position = position;
            explosion.scale = scale;
            explosion.color = Color.White;
            explosion.rotation = randomizer.Next(-10, 10) / 100.0f;
            explosion.frame = 3;
            myExplosionList.Add(explosion);
            foreach (Zombie tempZombie in myZombieList)
            {
                int dmg = (int)distanceToDamage(explosion.position, tempZombie.position, 10, 100);
                // Health may go below zero here. The death break-up happens the next time that
                // zombie type's updater runs.
                tempZombie.health -= dmg;
                if (dmg > 0)
                {
                    // Only zombies that actually took damage show a floating number.
                    createMessage(tempZombie.position, "" + dmg);
                }
            }
        }
        /// <summary>
        /// Advances each explosion's animation and removes it once isDead reports true.
        /// </summary>
        public void updateExplosions()
        {
            foreach (Explosion tempExplosion in myExplosionList)
            {
                tempExplosion.updateFrame();
                if (tempExplosion.isDead)
                {
                    myExplosionDeleteList.Add(tempExplosion);
                }
            }
            if (myExplosionDeleteList.Count > 0)
            {
                foreach (Explosion tempExplosion in myExplosionDeleteList)
                {
                    myExplosionList.Remove(tempExplosion);
                }
                myExplosionDeleteList.Clear();
            }
        }
        /// <summary>
        /// Creates a floating text 5 units above the position, scattered from -3.0 to 2.9 units on
        /// X and Z so that several messages at one spot do not overlap exactly.
        /// </summary>
        public void createMessage(Vector3 position, string messageText)
        {
            message = new Message();
            message.position.Y = position.Y + 5;
            message.position.X = position.X + (randomizer.Next(-30, 30) / 10.0f);
            message.position.Z = position.Z + (randomizer.Next(-30, 30) / 10.0f);
            message.rotation = 0;
            message.message = messageText;
            message.color = Color.White;
            // The text "CONVERTED!" is drawn red and plays a pain sound. All other text is white.
            if (message.message == "CONVERTED!")
            {
                message.color = Color.Red;
                FXpain[1].Play();
            }
            message.scale = 0.03f;
            myMessageList.Add(message);
        }
        /// <summary>
        /// Raises each message by 0.05 per update and fades it by one alpha step. Starting from
        /// full alpha 255, a message is removed after 255 updates, about 12.75 units above where it
        /// appeared.
        /// </summary>
        public void updateMessages()
        {
            foreach (Message tempMessage in myMessageList)
            {
                tempMessage.position.Y += 0.05f;
                tempMessage.color.A -= 1;
                if (tempMessage.color.A < 1)
                {
                    myMessageDeleteList.Add(tempMessage);
                }
            }
            if (myMessageDeleteList.Count > 0)
            {
                foreach (Message tempMessage in myMessageDeleteList)
                {
                    myMessageList.Remove(tempMessage);
                }
                myMessageDeleteList.Clear();
            }
        }
    }
}
