/*
 * Creates and advances projectiles, smoke trails and several kinds of zombie for the game's
 * per-update loop. createBullet turns a weapon type number into one or ten Bullet objects. Their
 * damage and speed come from player1's tables; it plays a firing sound and appends them to
 * myBulletList. updateBullets then moves each bullet, tests it against every zombie's box, applies
 * damage or explosions, and emits smoke through createTrail, which updateTrails grows, fades and
 * drops. The create*Zombie methods fill myZombieList at positions relative to the camera's X,
 * while updateGranZombies and updateSkateboardZombies steer, animate and retire zombies of their
 * own type. Removal always goes through separate delete lists because items are found while
 * enumerating the live lists; the bullet and trail delete lists are drained at the end of their
 * update, and the zombie one is only filled here.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Geriatrix3D
{
    public partial class Game1 : Game
    {
        /// <summary>
        /// Builds projectiles for weapon types 1 to 9 at the shooter's position raised 4.5 units
        /// and pushed along rotation by offset. Direction 1 keeps rotation and direction 2 stores
        /// it negated, which, with the negated speed used in updateBullets, mirrors travel along X.
        /// For any other type nothing is built or listed, and the bullet field keeps its previous
        /// object.
        /// </summary>
        public void createBullet(Vector3 position, int direction, float rotation, int type, Vector2 offset)
        {
            if (type == 1)
            {
                bullet = new Bullet();
                bullet.position.X = position.X;
                bullet.position.Y = position.Y+ 4.5f;
                bullet.position.Z = position.Z;
                // The muzzle offset uses rotation as passed, before the direction sign is applied.
                // With rotation 0 and offset (3, 2) the bullet starts 3 units further along +X and
                // level in Y, whichever way the shooter faces.
                bullet.position.X += (float)Math.Cos(rotation) * offset.X;
                bullet.position.Y += (float)Math.Sin(rotation) * offset.Y;

                bullet.type = type;
                bullet.direction = direction;
                if (direction == 1) bullet.rotation = rotation;
                if (direction == 2) bullet.rotation = -rotation;
                // damage and velocity are indexed by weapon type, so player1's arrays need at
                // least ten entries for type 9 to be valid.
                bullet.damage = player1.damage[type];

                // Random.Next excludes its upper bound, so this picks sound 1 or 2; entry 0 of
                // FXpistol is never chosen here.
                FXpistol[randomizer.Next(1, 3)].Play();
                bullet.scale = 0.03f;
                bullet.origin = new Vector2(150, 150);
                bullet.speed = player1.velocity[type];
                // range is a count of updates, not units travelled. updateBullets adds one to
                // distance per update and queues the bullet once distance exceeds range, so a fast
                // and a slow bullet last equally long.
                bullet.range = 100;
                myBulletList.Add(bullet);
            }
            if (type == 2)
            {
                // One sound, chosen from entries 1 to 4, plays per shot outside the loop, while
                // ten pellets are built inside it.
                FXshotgun[randomizer.Next(1, 5)].Play();
                for (int i = 1; i <= 10; i++)
                {
                    bullet = new Bullet();
                    bullet.position.X = position.X;
                    bullet.position.Y = position.Y + 4.5f;
                    bullet.position.Z = position.Z;
                    bullet.position.X += (float)Math.Cos(rotation) * offset.X;
                    bullet.position.Y += (float)Math.Sin(rotation) * offset.Y;


                    bullet.type = type;
                    bullet.direction = direction;

                    // Each pellet gets its own spread. Next(-10, 10) / 100 gives -0.10 to 0.09
                    // radians, added after the direction sign, so the cone stays centred on the
                    // aimed line in both directions.
                    if (direction == 1) bullet.rotation = rotation + randomizer.Next(-10, 10) / 100f;
                    if (direction == 2) bullet.rotation = -rotation + randomizer.Next(-10, 10) / 100f;
                    bullet.damage = player1.damage[type];

                    bullet.scale = 0.03f;
                    bullet.origin = new Vector2(150, 150);
                    // Pellet speed ignores player1.velocity. Next(60, 100) / 50 yields 1.2 up to
                    // 1.98 units per update, so pellets string out along the line as well as
                    // across it.
                    bullet.speed = randomizer.Next(60, 100) / 50f;
                    bullet.range = 100;
                    myBulletList.Add(bullet);
                }
            }
            if (type == 3)
            {
                bullet = new Bullet();
                bullet.position.X = position.X;
                bullet.position.Y = position.Y + 4.5f;
                bullet.position.Z = position.Z;
                bullet.position.X += (float)Math.Cos(rotation) * offset.X;
                bullet.position.Y += (float)Math.Sin(rotation) * offset.Y;

                bullet.type = type;
                bullet.direction = direction;
                if (direction == 1) bullet.rotation = rotation;
                if (direction == 2) bullet.rotation = -rotation;
                bullet.damage = player1.damage[type];

                // Sound chosen from entries 1 to 3.
                FXak47[randomizer.Next(1, 4)].Play();
                bullet.scale = 0.03f;
                bullet.origin = new Vector2(150, 150);
                bullet.speed = player1.velocity[type];
                bullet.range = 100;
            }
            if (type == 4)
            {
                bullet = new Bullet();
                bullet.position.X = position.X;
                bullet.position.Y = position.Y + 4.5f;
                bullet.position.Z = position.Z;
                bullet.position.X += (float)Math.Cos(rotation) * offset.X;
                bullet.position.Y += (float)Math.Sin(rotation) * offset.Y;

                bullet.type = type;
                bullet.direction = direction;
                if (direction == 1) bullet.rotation = rotation;
                if (direction == 2) bullet.rotation = -rotation;
                bullet.damage = player1.damage[type];

                FXm16[randomizer.Next(1,3)].Play();
                bullet.scale = 0.03f;
                bullet.origin = new Vector2(150, 150);
                bullet.speed = player1.velocity[type];
                bullet.range = 100;
            }
            if (type == 5)
            {
                bullet = new Bullet();
                bullet.position.X = position.X;
                bullet.position.Y = position.Y + 4.5f;
                bullet.position.Z = position.Z;
                bullet.position.X += (float)Math.Cos(rotation) * offset.X;
                bullet.position.Y += (float)Math.Sin(rotation) * offset.Y;

                bullet.type = type;
                bullet.direction = direction;
                if (direction == 1) bullet.rotation = rotation;
                if (direction == 2) bullet.rotation = -rotation;
                bullet.damage = player1.damage[type];

                // The throw sound plays at launch; the explosion itself comes later from
                // updateBullets.
                FXgrenade[randomizer.Next(1, 3)].Play();
                bullet.scale = 0.03f;
                bullet.origin = new Vector2(150, 150);
                bullet.speed = player1.velocity[type];
                bullet.range = 100;
            }
            if (type == 6)
            {
                bullet = new Bullet();
                bullet.position.X = position.X;
                bullet.position.Y = position.Y + 4.5f;
                bullet.position.Z = position.Z;
                bullet.position.X += (float)Math.Cos(rotation) * offset.X;
                bullet.position.Y += (float)Math.Sin(rotation) * offset.Y;

                bullet.type = type;
                bullet.direction = direction;
                if (direction == 1) bullet.rotation = rotation;
                if (direction == 2) bullet.rotation = -rotation;
                bullet.damage = player1.damage[type];

                // Only this branch sets acceleration. updateBullets adds it to speed before each
                // move, so after 100 updates a rocket moves 1.0 unit per update faster than at
                // launch.
                FXrocketLaunch.Play();
                bullet.scale = 0.03f;
                bullet.origin = new Vector2(150, 150);
                bullet.speed = player1.velocity[type];
                bullet.acceleration = 0.01f;
                bullet.range = 100;
            }
            if (type == 7)
            {
                bullet = new Bullet();
                bullet.position.X = position.X;
                bullet.position.Y = position.Y + 4.5f;
                bullet.position.Z = position.Z;
                bullet.position.X += (float)Math.Cos(rotation) * offset.X;
                bullet.position.Y += (float)Math.Sin(rotation) * offset.Y;

                bullet.type = type;
                bullet.direction = direction;
                if (direction == 1) bullet.rotation = rotation;
                if (direction == 2) bullet.rotation = -rotation;
                // Type 7 plays no firing sound, and on contact updateBullets neither damages with
                // it nor removes it, so it passes through zombies and lives out its full range.
                bullet.damage = player1.damage[type];
                bullet.scale = 0.03f;
                bullet.origin = new Vector2(150, 150);
                bullet.speed = player1.velocity[type];
                bullet.range = 100;
            }
            if (type == 8)
            {
    
                // The sound plays before the bullet is built; it is chosen from entries 1 and 2.
                FXrifle[randomizer.Next(1,3)].Play();
                bullet = new Bullet();
                bullet.position.X = position.X;
                bullet.position.Y = position.Y + 4.5f;
                bullet.position.Z = position.Z;
                bullet.position.X += (float)Math.Cos(rotation) * offset.X;
                bullet.position.Y += (float)Math.Sin(rotation) * offset.Y;

                bullet.type = type;
                bullet.direction = direction;
                if (direction == 1) bullet.rotation = rotation;
                if (direction == 2) bullet.rotation = -rotation;
                bullet.damage = player1.damage[type];
                bullet.scale = 0.03f;
                bullet.origin = new Vector2(150, 150);
                bullet.speed = player1.velocity[type];
                bullet.range = 100;
            }
            if (type == 9)
            {
                bullet = new Bullet();
                bullet.position.X = position.X;
                bullet.position.Y = position.Y + 4.5f;
                bullet.position.Z = position.Z;
                bullet.position.X += (float)Math.Cos(rotation) * offset.X;
                bullet.position.Y += (float)Math.Sin(rotation) * offset.Y;

                bullet.type = type;


                // Type 9 also spins on screen. visualRotation starts between -0.2 and 0.18 and
                // changes each update by rotationSpeed, which is -0.05 to 0.045. Neither value
                // affects the travel rotation set below.
                bullet.visualRotation = randomizer.Next(-10, 10) / 50f;
                bullet.rotationSpeed = randomizer.Next(-10, 10) / 200f;

                bullet.direction = direction;
                if (direction == 1) bullet.rotation = rotation;
                if (direction == 2) bullet.rotation = -rotation;
                bullet.damage = player1.damage[type];
                // It starts far smaller than the other types and grows each update in
                // updateBullets. Besides the longer range of 255, its alpha fading there can also
                // remove it.
                bullet.scale = 0.004f;
                bullet.origin = new Vector2(150, 150);
                bullet.speed = player1.velocity[type];
                bullet.range = 255;
            }
            // Types 3 to 9 only build the bullet and rely on this shared Add to list it. Types 1
            // and 2 already added theirs, and any other type built none, so they are left out here.
            if (type > 2 && type < 10) myBulletList.Add(bullet);
        }
        /// <summary>
        /// Advances every bullet one step: it ages the bullet, tests it against every zombie, moves
        /// it, runs per-type effects, then removes everything queued. Removal waits for
        /// myBulletDeleteList because removing from myBulletList inside its own foreach would
        /// throw. A bullet can be queued several times in one update, for example a rocket that
        /// hits and also drops below ground. That does no harm, since a repeated List.Remove simply
        /// finds nothing.
        /// </summary>
        public void updateBullets()
        {
            foreach (Bullet bullet in myBulletList)
            {
                // Speed grows before the move below, so a rocket launched at speed s already
                // travels s + 0.01 on its first update.
                bullet.speed += bullet.acceleration;
                bullet.distance++;

                if (bullet.distance > bullet.range)
                {
                    myBulletDeleteList.Add(bullet);
                }
                // A queued bullet is still in the list and keeps testing the remaining zombies. A
                // bullet overlapping two zombies in the same update therefore hits both.
                foreach (Zombie zombie in myZombieList)
                {
                    // The hit box spans X and Z within plus or minus boundingSize of the zombie's
                    // position, and Y strictly between position.Y + 1 and position.Y +
                    // boundingSize.Y. For example, a gran at (50, 0, 20) with size (2, 6, 2.5) is
                    // hit at (51, 4.5, 21) but not at Y 0.8. The tests are strict, so a zombie
                    // whose boundingSize is zero can never be hit.
                    if (bullet.position.X > zombie.position.X - zombie.boundingSize.X && bullet.position.X < zombie.position.X + zombie.boundingSize.X && bullet.position.Y > zombie.position.Y + 1 && bullet.position.Y < zombie.position.Y + zombie.boundingSize.Y && bullet.position.Z > zombie.position.Z - zombie.boundingSize.Z && bullet.position.Z < zombie.position.Z + zombie.boundingSize.Z)
                    {
                        // A zombie already broken into parts (hasBody false) takes no more hits
                        // and does not stop bullets.
                        if (zombie.hasBody == true)
                        {
                            // Rockets and grenades explode on contact. They also meet the
                            // condition of the next branch, so they deal damage, blood and a
                            // ricochet sound as well.
                            if (bullet.type == 6)
                            {
                                createExplosion(bullet.position, 0.04f);
                                myBulletDeleteList.Add(bullet);
                            }
                            if (bullet.type == 5)
                            {
                                createExplosion(bullet.position, 0.04f);
                                myBulletDeleteList.Add(bullet);
                            }
                            // Every type except 7 and 9 is used up on its first hit. Health is
                            // only reduced here; the zombie's own update checks health and breaks
                            // the zombie apart.
                            if (bullet.type != 7 && bullet.type != 9)
                            {
                                createBlood(bullet.position, bullet.direction, bullet.rotation, 0.2f);
                                createMessage(zombie.position, "" + bullet.damage);
                                zombie.health -= bullet.damage;
                                // Ricochet sound chosen from entries 1 to 6.
                                FXricochet[randomizer.Next(1, 7)].Play();

                                myBulletDeleteList.Add(bullet);
                            }
                            // A flame is not stopped by contact. It removes 1 health per
                            // flameResistanceThreshold overlapping updates; with a threshold of 5,
                            // ten updates of contact cost 2 health. The timer belongs to the
                            // zombie, so every flame touching it advances the same count.
                            if (bullet.type == 9)
                            {
                                zombie.flameResistanceTimer++;

                                if (zombie.flameResistanceTimer >= zombie.flameResistanceThreshold)
                                {
                                    zombie.flameResistanceTimer = 0;
                                    zombie.health -= 1;
                                }
                            }
                        }
                    }
                }
                // Only types 1 to 9 are moved; a bullet of any other type would stay where it is.
                if (bullet.type == 1 || bullet.type == 2 || bullet.type == 3 || bullet.type == 4 || bullet.type == 5 || bullet.type == 6 || bullet.type == 7 || bullet.type == 8 || bullet.type == 9)
                {

                    // Direction 2 stores -rotation and moves by -speed, so X motion flips while Y
                    // keeps its sign. With rotation 0.1 and speed 2, direction 1 moves by (+1.99,
                    // +0.20) and direction 2 by (-1.99, +0.20).
                    if (bullet.direction == 1)
                    {
                   
                        bullet.position.X += (float)Math.Cos(bullet.rotation) * bullet.speed;
                        bullet.position.Y += (float)Math.Sin(bullet.rotation) * bullet.speed;

                    }
                    if (bullet.direction == 2)
                    {

                    
                        bullet.position.X += (float)Math.Cos(bullet.rotation) * -bullet.speed;
                        bullet.position.Y += (float)Math.Sin(bullet.rotation) * -bullet.speed;
                    }
                }
                // A grenade explodes where it lies once explodeTimer passes 40, even if it never
                // touched a zombie. It is queued before the explosion call and leaves the list at
                // the end of this update.
                if (bullet.type == 5)
                {
                    bullet.explodeTimer++;

                    if (bullet.explodeTimer > 40 )
                    {
                        myBulletDeleteList.Add(bullet);
                         createExplosion(bullet.position, 0.04f);
                    }
                   

                    // Each update leaves one stationary smoke puff with a random rotation from
                    // -10.0 to 9.9, starting at scale 0.001. Its life is traced in updateTrails.
                    createTrail(TEXsmoke, bullet.position, Vector3.Zero, new Vector2(25, 25), randomizer.Next(-100, 100) / 10f, 0.001f, 0.001f, Color.White, 1);
                    // Each update spent below ground turns the grenade 45 degrees, with the sign
                    // set by facing direction, so it turns back upward as a crude bounce. It stays
                    // rotating as long as it remains under Y 0.
                    if (bullet.position.Y < 0)
                    {
                        if (bullet.direction == 2) bullet.rotation -= MathHelper.PiOver4;
                        if (bullet.direction == 1) bullet.rotation += MathHelper.PiOver4;
                    }
                }
                if (bullet.type == 6)
                {
                    createTrail(TEXsmoke, bullet.position, Vector3.Zero, new Vector2(25, 25), randomizer.Next(-100, 100) / 10f, 0.001f, 0.001f, Color.White, 1);
                    // A rocket that drops below Y 0 explodes at that point, as it does on a zombie
                    // hit.
                    if (bullet.position.Y < 0)
                    {
                          createExplosion(bullet.position, 0.04f);
                        myBulletDeleteList.Add(bullet);
                    }
                }
                if (bullet.type == 9)
                {
                    // Flames grow by 0.0005 scale and lose 4 alpha per update. A flame at alpha 3
                    // or less is queued and leaves this update, so its byte alpha is never
                    // decremented past zero. If a flame started at alpha 255, it would reach 3
                    // after 63 updates.
                    bullet.visualRotation += bullet.rotationSpeed;
                    bullet.scale += 0.0005f;
                    bullet.color.A -= 4;
                    if (bullet.color.A <= 3)
                        myBulletDeleteList.Add(bullet);
                }
                
              

            }
            // The delete list is a field reused every update. Clearing it after the removals keeps
            // this update's bullets out of the next update's pass.
            if (myBulletDeleteList.Count > 0)
            {
                foreach (Bullet bullet in myBulletDeleteList)
                {
                    myBulletList.Remove(bullet);
                }
                myBulletDeleteList.Clear();
            }

        }
        /// <summary>
        /// Trails start at the given scale and grow by scaleSpeed.
        /// </summary>
        public void createTrail(Texture2D texture, Vector3 position, Vector3 speed, Vector2 origin, float rotation, float scale, float scaleSpeed, Microsoft.Xna.Framework.Color color, byte fadeSpeed)
        {
            // Fills the shared bulletTrail field and appends it to myBulletTrailList. updateTrails
            // later adds speed to the position and subtracts fadeSpeed from alpha on every update.
            bulletTrail = new BulletTrail();
            bulletTrail.position = position;
            bulletTrail.texture = texture;
            bulletTrail.origin = origin;
            
            bulletTrail.rotation = rotation;
            bulletTrail.scale = scale;
            bulletTrail.color = color;
            bulletTrail.speed = speed;
            bulletTrail.scaleSpeed = scaleSpeed;
            bulletTrail.fadeSpeed = fadeSpeed;
            myBulletTrailList.Add(bulletTrail);
        }
        /// <summary>
        /// Moves each trail by its speed, grows it and fades it, then removes queued trails after
        /// the loop, as updateBullets does. A trail is queued once its alpha is no more than
        /// fadeSpeed, so the next subtraction can never wrap the byte. A smoke puff from
        /// updateBullets (white, alpha 255, fadeSpeed 1, scaleSpeed 0.001) lasts 254 updates and
        /// ends near scale 0.255. With fadeSpeed 0, alpha never falls, and only a trail that starts
        /// at alpha 0 is ever queued.
        /// </summary>
        public void updateTrails()
        {
            foreach (BulletTrail bulletTrail in myBulletTrailList)
            {
                bulletTrail.scale += bulletTrail.scaleSpeed;

                bulletTrail.position.X += bulletTrail.speed.X;
                bulletTrail.position.Y += bulletTrail.speed.Y;
                bulletTrail.position.Z += bulletTrail.speed.Z;
                bulletTrail.color.A -= bulletTrail.fadeSpeed;

                if (bulletTrail.color.A <= bulletTrail.fadeSpeed)
                    myBulletTrailDeleteList.Add(bulletTrail);


            }
            if (myBulletTrailDeleteList.Count > 0)
            {
                foreach (BulletTrail bulletTrail in myBulletTrailDeleteList)
                {
                    myBulletTrailList.Remove(bulletTrail);
                }
                myBulletTrailDeleteList.Clear();
            }
        }
        public void createWheelChairZombie()
        {
            // Spawns a stationary type 5 zombie 40 units ahead of the camera on X, at fixed Y 4.8
            // and Z 3, with 500 health. Its boundingSize is zero, so the hit test in updateBullets
            // never matches it. throwSpeed comes out as 60, 120 or 180.
            zombie = new Zombie();
            zombie.position.X = fpsCam.cameraPosition.X + 40;
            zombie.position.Y = 4.8f;
            zombie.position.Z = 3;
            zombie.type = 5;
            zombie.frame = 1;
            zombie.health = 500;
            zombie.scale = 0.02f;
            zombie.origin.X = TEXzombieWheelChair[1].Width / 2;
            zombie.origin.Y = TEXzombieWheelChair[1].Width / 2;
            zombie.walkSpeed = 0.0f;
            // index is drawn at random from 1 to 99999, so two zombies can receive the same value.
            zombie.index = randomizer.Next(1, 100000);
            zombie.boundingSize = new Vector3(0f, 0f, 0f);
            zombie.throwSpeed = randomizer.Next(1, 4) * 60;
            myZombieList.Add(zombie);
        }
        /// <summary>
        /// Places a type 2 zombie with 100 health and walkSpeed 0.05 at a given position. The
        /// origin is the bottom centre of frame 1, so the position marks the feet.
        /// </summary>
        public void createGranZombie(Vector3 position, int direction)
        {
            zombie = new Zombie();
            zombie.health = 100;
            zombie.type = 2;
            zombie.frame = 1;
            zombie.frameTimer = 0;
            zombie.scale = 0.02f;
            zombie.origin.X = TEXzombieGran[1].Width / 2;
            zombie.origin.Y = TEXzombieGran[1].Height;
            // playerTarget is drawn from 1 to playersJoined and is matched against
            // Player.indexNumber in the update methods; with one player joined it is always 1.
            zombie.playerTarget = randomizer.Next(1, manager.playersJoined+1);
            zombie.walkSpeed = 0.05f;
            zombie.index = randomizer.Next(1, 100000);
            zombie.direction = direction;
            zombie.position = position;
            zombie.boundingSize = new Vector3(2f, 6f, 2.5f);
            myZombieList.Add(zombie);
        }
        /// <summary>
        /// Spawns the same zombie just off screen. Direction 1 puts it 34 units right of the
        /// camera, and it walks toward -X; direction 2 puts it 34 units left. Any other direction
        /// leaves X unset here. Z is a whole number from 10 to 39 and Y is ground level 0.
        /// </summary>
        public void createGranZombie(int direction)
        {
            zombie = new Zombie();
            zombie.health = 100;
            zombie.type = 2;
            zombie.frame = 1;
            zombie.frameTimer = 0;
            zombie.scale = 0.02f;
            zombie.origin.X = TEXzombieGran[1].Width / 2;
            zombie.origin.Y = TEXzombieGran[1].Height;
            zombie.playerTarget = randomizer.Next(1, manager.playersJoined + 1);
            zombie.walkSpeed = 0.05f;
            zombie.index = randomizer.Next(1, 100000);
            zombie.direction = direction;
            if (zombie.direction == 1) zombie.position.X = fpsCam.cameraPosition.X + 34;
            if (zombie.direction == 2) zombie.position.X = fpsCam.cameraPosition.X - 34;
            zombie.position.Y = 0;
            zombie.position.Z = randomizer.Next(10, 40);
            zombie.boundingSize = new Vector3(2f, 6f, 2.5f);
            myZombieList.Add(zombie);

        }
        /// <summary>
        /// Type 3 with 75 health and three times the gran's walk speed (0.15). It has a smaller
        /// scale and a Z box of 2 instead of 2.5.
        /// </summary>
        public void createJoggerZombie(Vector3 position, int direction)
        {
            zombie = new Zombie();
            zombie.type = 3;
            zombie.frame = 1;
            zombie.frameTimer = 0;
            zombie.scale = 0.015f;
            zombie.origin.X = TEXzombieJogger[1].Width / 2;
            zombie.origin.Y = TEXzombieJogger[1].Height;
            zombie.playerTarget = randomizer.Next(1, manager.playersJoined + 1);
            zombie.health = 75;
            zombie.walkSpeed = 0.15f;
            zombie.index = randomizer.Next(1, 100000);
            zombie.direction = direction;
            zombie.position = position;

            zombie.boundingSize = new Vector3(2f, 6f, 2f);
            myZombieList.Add(zombie);
        }
        /// <summary>
        /// Off-screen placement follows the same rule as createGranZombie(int).
        /// </summary>
        public void createJoggerZombie(int direction)
        {
            zombie = new Zombie();
            zombie.type = 3;
            zombie.frame = 1;
            zombie.frameTimer = 0;
            zombie.scale = 0.015f;
            zombie.origin.X = TEXzombieJogger[1].Width / 2;
            zombie.origin.Y = TEXzombieJogger[1].Height;
            zombie.playerTarget = randomizer.Next(1, manager.playersJoined + 1);
            zombie.health = 75;
            zombie.walkSpeed = 0.15f;
            zombie.index = randomizer.Next(1, 100000);
            zombie.direction = direction;
            if (zombie.direction == 1) zombie.position.X = fpsCam.cameraPosition.X + 34;
            if (zombie.direction == 2) zombie.position.X = fpsCam.cameraPosition.X - 34;
            zombie.position.Y = 0;
            zombie.position.Z = randomizer.Next(10, 40);
            zombie.boundingSize = new Vector3(2f, 6f, 2f);
            myZombieList.Add(zombie);

        }
        /// <summary>
        /// Each skateboard zombie owns a looping sound instance. updateSkateboardZombies stops it
        /// before queueing the zombie for removal after a fade or an exit from view. The given
        /// position and direction replace the random direction and Y set earlier.
        /// </summary>
        public void createSkateboardZombie(Vector3 position, int direction)
        {
            zombie = new Zombie();
            // followSpeed, from 0.05 to 0.14, is the SmoothStep amount used to track the target
            // player's Z.
            zombie.followSpeed = randomizer.Next(5, 15) / 100f;
            zombie.scale = 0.0045f;
            zombie.type = 1;
            zombie.origin.X = TEXzombieSkateboard.Width / 2;
            zombie.origin.Y = TEXzombieSkateboard.Height;
            zombie.playerTarget = randomizer.Next(1, manager.playersJoined + 1);
            zombie.direction = randomizer.Next(1, 3);
            zombie.position.Y = 0;
            zombie.FXskateboardInstance = FXskateboard.CreateInstance();
            zombie.FXskateboardInstance.IsLooped = true;
            zombie.FXskateboardInstance.Play();
            zombie.health = 50;
            zombie.index = randomizer.Next(1, 100000);
            zombie.position = position;
            zombie.direction = direction;
            zombie.boundingSize = new Vector3(2f, 6f, 2.2f);
            myZombieList.Add(zombie);


        }
        /// <summary>
        /// Direction is random, 1 or 2. X is set only inside the loop, when some player's
        /// indexNumber equals playerTarget; without such a player, X stays unset here. Even then
        /// the offset of plus or minus 34 is measured from the camera, not from that player.
        /// </summary>
        public void createSkateboardZombie()
        {
            zombie = new Zombie();
            zombie.followSpeed = randomizer.Next(5, 15) / 100f;
            zombie.scale = 0.0045f;
            zombie.type = 1;
            zombie.origin.X = TEXzombieSkateboard.Width / 2;
            zombie.origin.Y = TEXzombieSkateboard.Height;
            zombie.playerTarget = randomizer.Next(1, manager.playersJoined + 1);
            zombie.direction = randomizer.Next(1, 3);
            zombie.position.Y = 0;
            zombie.FXskateboardInstance = FXskateboard.CreateInstance();
            zombie.FXskateboardInstance.IsLooped = true;
            zombie.FXskateboardInstance.Play();
            zombie.health = 50;
            zombie.index = randomizer.Next(1, 100000);
            zombie.position.Z = randomizer.Next(10, 40);
            foreach (Player player in myPlayerList)
            {
                if (zombie.playerTarget == player.indexNumber)
                {
                    if (zombie.direction == 1)
                    {
                        zombie.position.X = fpsCam.cameraPosition.X + 34;
                    }
                    if (zombie.direction == 2)
                    {
                        zombie.position.X = fpsCam.cameraPosition.X - 34;
                    }
                }
            }
           
            zombie.boundingSize = new Vector3(2f, 6f, 2.2f);
            myZombieList.Add(zombie);


        }
        /// <summary>
        /// Type 4 with 40 health. Its box is only 3 tall, so the Y hit band in updateBullets runs
        /// from position.Y + 1 to position.Y + 3. Off-screen placement follows the gran rule.
        /// </summary>
        public void createDogZombie( int direction)
        {
            zombie = new Zombie();
            zombie.health = 40;
            zombie.type = 4;
            zombie.frame = 1;
            zombie.frameTimer = 0;
            zombie.scale = 0.02f;

            zombie.origin.X = TEXzombieDogBody.Width / 2;
            zombie.origin.Y = TEXzombieDogBody.Height;
            zombie.playerTarget = randomizer.Next(1, manager.playersJoined + 1);
            zombie.walkSpeed = 0.05f;
            zombie.index = randomizer.Next(1, 100000);
            zombie.direction = direction;
            if (zombie.direction == 1) zombie.position.X = fpsCam.cameraPosition.X + 34;
            if (zombie.direction == 2) zombie.position.X = fpsCam.cameraPosition.X - 34;
            zombie.position.Y = 0;
            zombie.position.Z = randomizer.Next(10,40);
            zombie.boundingSize = new Vector3(2f, 3f, 2f);
            myZombieList.Add(zombie);



        }
        /// <summary>
        /// On each update, for every type 2 zombie: steer toward the target player, walk and
        /// animate, retire it beyond the camera, break it apart at zero health, and sidestep nearby
        /// objects. Steering only considers living players; if the target is dead, the zombie keeps
        /// its last direction and Z.
        /// </summary>
        public void updateGranZombies()
        {
            foreach (Zombie zombie in myZombieList)
            {
                if (zombie.type == 2)
                {
                    foreach (Player player in myPlayerList)
                    {
                        if (player.health > 0)
                        {
                            if (zombie.playerTarget == player.indexNumber)
                            {

                                // The two Z tests cancel inside a 4-unit band. With walkSpeed 0.05
                                // and the player at Z 20, a zombie at Z 10 gains 0.025 per update,
                                // but one at Z 21 passes both tests and does not move.
                                if (player.position.Z + 2 > zombie.position.Z)
                                    zombie.position.Z += zombie.walkSpeed / 2;
                                if (player.position.Z - 2 < zombie.position.Z)
                                    zombie.position.Z -= zombie.walkSpeed / 2;
                                // X has a 12-unit dead zone. Within 6 units of the player the
                                // direction is unchanged, so the zombie walks past and turns only
                                // once it is more than 6 units beyond.
                                if (zombie.position.X > player.position.X + 6)
                                    zombie.direction = 1;
                                if (zombie.position.X < player.position.X - 6)
                                    zombie.direction = 2;
                            }
                        }
                    }



                    if (zombie.direction == 1)
                    {
                        updateZombieFrames(zombie, false, 1, 27, 3);
                        // Direction 1 walks toward -X and direction 2 toward +X.
                        zombie.position.X -= zombie.walkSpeed;
                        // A zombie more than 40 units beyond the camera is queued for removal. If
                        // it is still alive, createSpawnPoint is called at camera X + 80, or
                        // camera X + 60 for one leaving on the right.
                        if (zombie.position.X < fpsCam.cameraPosition.X - 40)
                        {
                            myZombieDeleteList.Add(zombie);
                            if (zombie.health > 0)
                                createSpawnPoint((int)(fpsCam.cameraPosition.X + 80), 2);
                        }
                    }
                    if (zombie.direction == 2)
                    {
                        updateZombieFrames(zombie, false, 1, 27, 3);
                        zombie.position.X += zombie.walkSpeed;
                        if (zombie.position.X > fpsCam.cameraPosition.X + 40)
                        {
                            myZombieDeleteList.Add(zombie);
                            if (zombie.health > 0)
                                createSpawnPoint((int)(fpsCam.cameraPosition.X + 60), 2);
                        }
                    }

                    // The hasBody check makes this run only once. Scale shrinks to 0.0045 and is
                    // passed to six body parts, numbered 6 to 11, each at the zombie's position
                    // with the frame-1 bottom-centre origin. Setting hasBody to false also stops
                    // updateBullets from hitting the remains.
                    if (zombie.health <= 0)
                    {
                        if (zombie.hasBody == true)
                        {
                            zombie.scale = 0.0045f;
                            createZombieBodyPart(zombie.position, zombie.type, 6, zombie.direction, new Vector2(TEXzombieGran[1].Width / 2, TEXzombieGran[1].Height), zombie.scale);
                            createZombieBodyPart(zombie.position, zombie.type, 7, zombie.direction, new Vector2(TEXzombieGran[1].Width / 2, TEXzombieGran[1].Height), zombie.scale);
                            createZombieBodyPart(zombie.position, zombie.type, 8, zombie.direction, new Vector2(TEXzombieGran[1].Width / 2, TEXzombieGran[1].Height), zombie.scale);
                            createZombieBodyPart(zombie.position, zombie.type, 9, zombie.direction, new Vector2(TEXzombieGran[1].Width / 2, TEXzombieGran[1].Height), zombie.scale);
                            createZombieBodyPart(zombie.position, zombie.type, 10, zombie.direction, new Vector2(TEXzombieGran[1].Width / 2, TEXzombieGran[1].Height), zombie.scale);
                            createZombieBodyPart(zombie.position, zombie.type, 11, zombie.direction, new Vector2(TEXzombieGran[1].Width / 2, TEXzombieGran[1].Height), zombie.scale);
                            zombie.hasBody = false;
                            myZombieDeleteList.Add(zombie);
                        }
                    }
           

                    //avoid objects
                    foreach (Object tempObject in myObjectList)
                    {
                        // Sidestepping applies to objects within 12 units that lie ahead in the
                        // direction of travel, or less than 10 units behind, and within 2 units on
                        // Z. The zombie moves 0.1 further from the object's Z per object on each
                        // update. At Z 20.5 beside an object at Z 20, it reaches 22 after 15
                        // updates and leaves the band. A zombie exactly level with the object's Z
                        // is not moved.
                        if (Vector3.Distance(zombie.position, tempObject.position) < 12)
                        {
                            if (zombie.direction == 2)
                            {
                                if (tempObject.position.X > zombie.position.X - 10)
                                {
                                    if (zombie.position.Z > tempObject.position.Z - 2 && zombie.position.Z < tempObject.position.Z + 2)
                                    {
                                        if (zombie.position.Z < tempObject.position.Z)
                                        {

                                            zombie.position.Z -= 0.1f;
                                            zombie.isAvoiding = true;
                                        }
                                        if (zombie.position.Z > tempObject.position.Z)
                                        {

                                            zombie.position.Z += 0.1f;
                                            zombie.isAvoiding = true;
                                        }
                                    }
                                }

                            }
                            if (zombie.direction == 1)
                            {
                                if (tempObject.position.X < zombie.position.X + 10)
                                {
                                    if (zombie.position.Z > tempObject.position.Z - 2 && zombie.position.Z < tempObject.position.Z + 2)
                                    {
                                        if (zombie.position.Z < tempObject.position.Z)
                                        {

                                            zombie.position.Z -= 0.1f;
                                            zombie.isAvoiding = true;
                                        }
                                        if (zombie.position.Z > tempObject.position.Z)
                                        {

                                            zombie.position.Z += 0.1f;
                                            zombie.isAvoiding = true;
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }
        /// <summary>
        /// On each update, for every type 1 zombie: age it and eventually fade it, mark it broken
        /// at zero health, track the target player's Z, sidestep objects, and roll it along X at
        /// skateSpeed, removing it beyond the view. A broken skateboarder is not removed here; it
        /// keeps rolling without its top until it fades or leaves.
        /// </summary>
        public void updateSkateboardZombies()
        {
            foreach (Zombie zombie in myZombieList)
            {
                if (zombie.type == 1)
                {
                    zombie.timer++;
                    // After 600 updates, alpha drops by 1 per update. Alpha is a byte, so the zero
                    // test fires only at exactly 0; the zombie is then queued and its looping
                    // sound stopped. From alpha 255 that takes 255 more updates.
                    if (zombie.timer > 600)
                    {
                        zombie.color.A -= 1;
                        if (zombie.color.A <= 0)
                        {
                            zombie.FXskateboardInstance.Stop();
                            myZombieDeleteList.Add(zombie);
                        }
                    }

                    // Only the skateboard top is spawned as a part. Setting hasBody to false also
                    // ends bullet hits and the Z tracking below.
                    if (zombie.health <= 0)
                    {
                        if(zombie.hasBody == true)
                        {

                            createZombieBodyPart(zombie.position, zombie.type, 1, zombie.direction, new Vector2(TEXzombieSkateboardTop.Width / 2, TEXzombieSkateboardTop.Height), zombie.scale);//skateboard top
                            zombie.hasBody = false;

                        }
                    }
                    if (zombie.hasBody == true)
                    {
                        foreach (Player player in myPlayerList)
                        {
                            if (player.health > 0)
                            {
                                // SmoothStep eases its amount as 3t² − 2t³, so followSpeed 0.1
                                // closes 2.8% of the gap per update. From Z 10 toward a player at
                                // Z 30, that is about 0.56.
                                if (zombie.playerTarget == player.indexNumber)
                                {
                                    // isAvoiding is read before the reset below, so it holds the
                                    // previous update's avoidance result. A skater that
                                    // sidestepped on the last update skips tracking on this one,
                                    // so tracking does not pull it back mid-sidestep.
                                    if (!zombie.isAvoiding)
                                        zombie.position.Z = MathHelper.SmoothStep(zombie.position.Z, player.position.Z, zombie.followSpeed);
                                }
                            }
                        }

                    }
                    // Reset here; the object loop below sets it again while any object is being
                    // avoided.
                    zombie.isAvoiding = false;

                    foreach (Object tempObject in myObjectList)
                    {
                        if (Vector3.Distance(zombie.position, tempObject.position) < 12)
                        {
                            if (zombie.direction == 2)
                            {
                                if (tempObject.position.X > zombie.position.X - 10)
                                {
                                    if (zombie.position.Z > tempObject.position.Z - 2 && zombie.position.Z < tempObject.position.Z + 2)
                                    {
                                        if (zombie.position.Z < tempObject.position.Z)
                                        {

                                            zombie.position.Z -= 0.1f;
                                            zombie.isAvoiding = true;
                                        }
                                        if (zombie.position.Z > tempObject.position.Z)
                                        {

                                            zombie.position.Z += 0.1f;
                                            zombie.isAvoiding = true;
                                        }
                                    }
                                }

                            }
                            if (zombie.direction == 1)
                            {
                                if (tempObject.position.X < zombie.position.X + 10)
                                {
                                    if (zombie.position.Z > tempObject.position.Z -2 && zombie.position.Z < tempObject.position.Z + 2)
                                    {
                                        if (zombie.position.Z < tempObject.position.Z)
                                        {
                                    
                                            zombie.position.Z -= 0.1f;
                                            zombie.isAvoiding=true;
                                        }
                                        if (zombie.position.Z > tempObject.position.Z)
                                        {
                                        
                                            zombie.position.Z += 0.1f;
                                            zombie.isAvoiding = true;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Direction 1 rolls toward -X. At 35 units beyond the camera, the sound is
                    // stopped and the zombie queued. That bound is tighter than the gran's 40, and
                    // no spawn point is created.
                    if (zombie.direction == 1)
                    {

                        zombie.position.X -= zombie.skateSpeed;
                        if (zombie.position.X < fpsCam.cameraPosition.X - 35)
                        {
                            zombie.FXskateboardInstance.Stop();
                            myZombieDeleteList.Add(zombie);

                        }
                    }
                    if (zombie.direction == 2)
                    {

                        zombie.position.X += zombie.skateSpeed;
                        if (zombie.position.X > fpsCam.cameraPosition.X + 35)
                        {
                            zombie.FXskateboardInstance.Stop();
                            myZombieDeleteList.Add(zombie);
                        }
                    }

                }
            }

        }
    }
}
