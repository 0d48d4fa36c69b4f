/*
 * Renders one frame of the main gameplay scene in a fixed order. The skybox and street models are
 * drawn first, each culled by how far it is from the camera along X. Three sprite batches follow.
 * The first draws world-space sprites that depth-test against the models, the second adds glows
 * additively, and the third draws the screen-space HUD and overlays. drawBulletPointSprites stores
 * each bullet's convertedPosition, which drawAdditiveWeapons reads later, so the bullet pass must
 * run before the glow pass in every frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;

namespace Geriatrix3D
{ 
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Called once per frame. It assumes fpsCam, player1 to player4, manager and the model and
        /// texture arrays are already loaded, and it opens and closes its own three sprite batches.
        /// </summary>
        public void drawMainGame()
        { 
            // The skybox goes first so every later model and sprite draws over it.
            drawSkyBox();
            
            // Front fence segments sit every 50 units from X 0 to 450 at Z 5. A segment is drawn
            // only when the camera X is strictly within 80 of it. For example, camera X 120 draws
            // the segments at 50, 100 and 150, and skips 200 because 120 is not greater than 120.
            for (int i = 0; i < 500; i += 50)
            {
                if ((fpsCam.cameraPosition.X > i - 80) && (fpsCam.cameraPosition.X < i + 80))
                {
                    // The fence model is picked by indexing MODfence with the current level, so
                    // each level can show a different fence.
                    drawVector2Model(MODfence[player1.currentLevel], new Vector3(i, 0, 5), 0, 0, 0, 10, true);
                }
            }
            // Street tiles use the same X range and culling as the front fence, at Z 25 and scale
            // 25. They always use MODstreet[1], whatever the level.
            for (int i = 0; i < 500; i += 50)
            {
                if ((fpsCam.cameraPosition.X > i - 80) && (fpsCam.cameraPosition.X < i + 80))
                {
                    drawVector2Model(MODstreet[1], new Vector3(i, 0, 25), 0, 0, 0, 25, true);
                }
            }
            // A back fence at Z 45 covers only X 200 and 250 and uses a narrower 40-unit window.
            // On levels 4 and 7 it is skipped entirely.
            for (int i = 200; i < 300; i += 50)
            {
                if ((fpsCam.cameraPosition.X > i - 40) && (fpsCam.cameraPosition.X < i + 40))
                { 
                    if ((player1.currentLevel != 4) && (player1.currentLevel != 7))
                    drawVector2Model(MODfence[player1.currentLevel], new Vector3(i, 0, 45), 0, 0, 0, 10, true);
                }
            }
            // Props use the same 80-unit culling around their own X. The car and bench checks are
            // independent, so an object flagged as both is drawn twice, and one flagged as neither
            // is not drawn.
            foreach (Object myObject in myObjectList)
            {
                if ( (fpsCam.cameraPosition.X > myObject.position.X - 80) && ( fpsCam.cameraPosition.X < myObject.position.X + 80) )
                {
                    if (myObject.isCar)
                        drawVector2Model(MODcar[myObject.carType], myObject.position, 0, myObject.rotation, 0, myObject.scale, true);
                    if (myObject.isBench)
                        drawVector2Model(MODbench[myObject.benchType], myObject.position, 0, myObject.rotation, 0, myObject.scale, true);
                }
            }
            // FrontToBack sorts the sprites by the layerDepth each draw passes, which is the
            // converted Z. DepthRead hides sprites behind the models without writing depth.
            // Passing basicEffect runs the sprites through that effect's matrices instead of the
            // default pixel projection.
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, null, DepthStencilState.DepthRead, RasterizerState.CullNone, basicEffect);
            drawPlayerPointSprites();
            // This must stay before drawAdditiveWeapons, because it refreshes the bullet positions
            // the glow pass reuses.
            drawBulletPointSprites();
            drawZombiePointSprites();
            drawPickups();
            drawParticles();
            drawZombieBodyParts();
            drawMessages();
            spriteBatch.End();

            // Glows are drawn in a separate additive batch after the normal sprites, so they
            // brighten whatever is already behind them.
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.Additive, null, DepthStencilState.DepthRead, RasterizerState.CullNone, basicEffect); 
            drawAdditiveWeapons();
            spriteBatch.End();
            
            // Immediate mode with no effect means plain screen pixels, drawn in call order. Each
            // later draw, such as the full-screen curtain and the pause dim, covers what came
            // before.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied); 

            // Each active player gets a panel: a backdrop tinted with the player's marker colour,
            // two empty bar frames, and filled bars for health at y 50 and oxygen at y 70.
            if (intersectionGame.player1Active)
            {
                // The backdrop is left out once that player has no lives, but the bars are still
                // drawn.
                if (!player1.isOutOfLives) spriteBatch.Draw(TEXcurtain, new Rectangle(125,47,150,42), player1.markerColor);   
                spriteBatch.Draw(TEXbarEmpty, new Vector2(screenWidth * 0.10f, 50), Color.White);
                spriteBatch.Draw(TEXbarEmpty, new Vector2(screenWidth * 0.10f, 70), Color.White);
                // The source rectangle crops the bar texture to 1.5 pixels per point. Health 100
                // gives a 150-pixel bar, the same width as the backdrop, and health 60 gives 90
                // pixels.
                spriteBatch.Draw(TEXbarBlue, new Vector2(screenWidth * 0.10f, 50), new Rectangle(0, 0, (int)(player1.health * 1.5f), 20), Color.White);
                spriteBatch.Draw(TEXbarRed, new Vector2(screenWidth * 0.10f, 70), new Rectangle(0, 0, (int)(player1.oxygen * 1.5f), 20), Color.White);   
            }
            if (intersectionGame.player2Active)
            {
                if (!player2.isOutOfLives) spriteBatch.Draw(TEXcurtain, new Rectangle(382, 47, 150, 42), player2.markerColor);
                spriteBatch.Draw(TEXbarEmpty, new Vector2(screenWidth * 0.30f, 50), Color.White);
                spriteBatch.Draw(TEXbarEmpty, new Vector2(screenWidth * 0.30f, 70), Color.White);
                spriteBatch.Draw(TEXbarBlue, new Vector2(screenWidth * 0.30f, 50), new Rectangle(0, 0, (int)(player2.health * 1.5f), 20), Color.White);
                spriteBatch.Draw(TEXbarRed, new Vector2(screenWidth * 0.30f, 70), new Rectangle(0, 0, (int)(player2.oxygen * 1.5f), 20), Color.White);
            }
            if (intersectionGame.player3Active)
            {
                if (!player3.isOutOfLives) spriteBatch.Draw(TEXcurtain, new Rectangle(701, 47, 150, 42), player3.markerColor); 
                spriteBatch.Draw(TEXbarEmpty, new Vector2(screenWidth * 0.55f, 50), Color.White);
                spriteBatch.Draw(TEXbarEmpty, new Vector2(screenWidth * 0.55f, 70), Color.White);
                spriteBatch.Draw(TEXbarBlue, new Vector2(screenWidth * 0.55f, 50), new Rectangle(0, 0, (int)(player3.health * 1.5f), 20), Color.White);
                spriteBatch.Draw(TEXbarRed, new Vector2(screenWidth * 0.55f, 70), new Rectangle(0, 0, (int)(player3.oxygen * 1.5f), 20), Color.White);  
            }
            if (intersectionGame.player4Active)
            {
                if (!player4.isOutOfLives) spriteBatch.Draw(TEXcurtain, new Rectangle(970, 47, 150, 42), player4.markerColor); 
                spriteBatch.Draw(TEXbarEmpty, new Vector2(screenWidth * 0.76f, 50), Color.White);
                spriteBatch.Draw(TEXbarEmpty, new Vector2(screenWidth * 0.76f, 70), Color.White);
                spriteBatch.Draw(TEXbarBlue, new Vector2(screenWidth * 0.76f, 50), new Rectangle(0, 0, (int)(player4.health * 1.5f), 20), Color.White);
                spriteBatch.Draw(TEXbarRed, new Vector2(screenWidth * 0.76f, 70), new Rectangle(0, 0, (int)(player4.oxygen * 1.5f), 20), Color.White);     
            }
            // A full-screen curtain in manager.curtainColor sits over the scene and HUD, so its
            // alpha controls how much of them shows through.
            spriteBatch.Draw(TEXcurtain, new Rectangle(0, 0, screenWidth, screenHeight), manager.curtainColor);
            // gameStart 0 shows the level banner and 2 shows GAME OVER. Any other value shows
            // neither.
            if (manager.gameStart == 0) drawStandardCentered("LEVEL " + player1.currentLevel, screenWidth, screenHeight, screenHeight / 2, 0, manager.titleColor, FONT28days, spriteBatch);
            if (manager.gameStart == 2) drawStandardCentered("GAME OVER", screenWidth, screenHeight, screenHeight / 2, 0, manager.titleColor, FONT28days, spriteBatch);

            if (manager.gamePaused)
            {
                // The pause overlay is drawn last, dimming everything with black at alpha 180 of
                // 255 before the menu text.
                spriteBatch.Draw(TEXcurtain, new Rectangle(0, 0, screenWidth, screenHeight), new Color(0, 0, 0, 180));
                drawStandardCentered("GAME PAUSED", screenWidth, screenHeight, screenHeight / 2 - 50, 0, Color.White, FONT28days, spriteBatch);
                drawStandardCentered("[A] Continue", screenWidth, screenHeight, screenHeight / 2 + 25, 0, Color.White, FONTcordia, spriteBatch);
                drawStandardCentered("[B] Quit Game", screenWidth, screenHeight, screenHeight / 2 + 50, 0, Color.White, FONTcordia, spriteBatch);
            }
            spriteBatch.End();
        }

          
  
        /// <summary>
        /// Players with health 0 or below are skipped completely: no marker, body, gun or flash.
        /// </summary>
        public void drawPlayerPointSprites()
        {
            foreach (Player myPlayer in myPlayerList)
            {
                if (myPlayer.health > 0)
                {
                    // The marker floats 4.8 units above the player, with its origin at (25, 25)
                    // and scaled by 0.015 into world units.
                    spriteBatch.Draw(TEXplayerMarker2, new Vector2(myPlayer.convertedPosition.X, myPlayer.convertedPosition.Y - 4.8f), null, myPlayer.markerColor, 0, new Vector2(25, 25), 0.015f, SpriteEffects.None, myPlayer.convertedPosition.Z); 

                    // Direction 1 draws the sprites unflipped and direction 2 mirrors them. Any
                    // other direction value draws only the marker.
                    if (myPlayer.direction == 1)
                    {
                        if (!myPlayer.oxygenMode)
                        {
                            spriteBatch.Draw(TEXwalk[myPlayer.frame], new Vector2(myPlayer.convertedPosition.X, myPlayer.convertedPosition.Y), null, myPlayer.color, myPlayer.rotation, myPlayer.origin, myPlayer.scale, SpriteEffects.None, myPlayer.convertedPosition.Z);
                            // The gun uses its own converted position and a layer depth 0.2
                            // higher, so it sorts after the body. Its rotation is negated here and
                            // left positive in the flipped branch so the aim mirrors correctly.
                            spriteBatch.Draw(TEXweaponHand1[myPlayer.currentWeapon], new Vector2(myPlayer.convertedGunPosition.X, myPlayer.convertedGunPosition.Y), null, myPlayer.color, -myPlayer.gunRotation , new Vector2(TEXweaponHand1[myPlayer.currentWeapon].Width / 2, TEXweaponHand1[myPlayer.currentWeapon].Height / 2), 0.015f, SpriteEffects.None, myPlayer.convertedGunPosition.Z + 0.2f);
                        }
                        else if (myPlayer.oxygenMode)
                            spriteBatch.Draw(TEXgrandpaOxygen[myPlayer.oxygenFrame], new Vector2(myPlayer.convertedPosition.X, myPlayer.convertedPosition.Y), null, myPlayer.color, myPlayer.rotation, myPlayer.origin, myPlayer.scale, SpriteEffects.None, myPlayer.convertedPosition.Z);
                        // Weapons 7 and 9 never show a muzzle flash. Next(1, 13) picks one of
                        // frames 1 to 12. Every player's flash origin is taken from
                        // player1.muzzleOffset.
                        if (myPlayer.hasMuzzleFlash && myPlayer.currentWeapon != 7 && myPlayer.currentWeapon != 9)
                        {
                            spriteBatch.Draw(TEXmuzzleFlash[randomizer.Next(1, 13)], new Vector2(myPlayer.convertedMuzzlePosition.X, myPlayer.convertedMuzzlePosition.Y), null, myPlayer.color, -myPlayer.gunRotation + 0.1f, new Vector2(player1.muzzleOffset.X, TEXmuzzleFlash[1].Height / 2), 0.015f, SpriteEffects.None, myPlayer.convertedMuzzlePosition.Z + 0.5f);
                            // Clearing the flag means the flash shows for a single frame, until
                            // something sets hasMuzzleFlash again.
                            myPlayer.hasMuzzleFlash = false;
                        }
                    }
                    if (myPlayer.direction == 2)
                    { 
                        if (!myPlayer.oxygenMode)
                        {
                            spriteBatch.Draw(TEXwalk[myPlayer.frame], new Vector2(myPlayer.convertedPosition.X, myPlayer.convertedPosition.Y), null, myPlayer.color, myPlayer.rotation, myPlayer.origin, myPlayer.scale, SpriteEffects.FlipHorizontally, myPlayer.convertedPosition.Z);
                            spriteBatch.Draw(TEXweaponHand1[myPlayer.currentWeapon], new Vector2(myPlayer.convertedGunPosition.X, myPlayer.convertedGunPosition.Y), null, myPlayer.color, myPlayer.gunRotation, new Vector2(TEXweaponHand1[myPlayer.currentWeapon].Width / 2, TEXweaponHand1[myPlayer.currentWeapon].Height / 2), 0.015f, SpriteEffects.FlipHorizontally, myPlayer.convertedGunPosition.Z + 0.2f);
                        }
                        else if (myPlayer.oxygenMode)
                            spriteBatch.Draw(TEXgrandpaOxygen[myPlayer.oxygenFrame], new Vector2(myPlayer.convertedPosition.X - 1, myPlayer.convertedPosition.Y), null, myPlayer.color, myPlayer.rotation, myPlayer.origin, myPlayer.scale, SpriteEffects.FlipHorizontally, myPlayer.convertedPosition.Z);
                        // In the mirrored case the flash origin X becomes 200 minus the offset,
                        // and the 0.1 rotation tweak changes sign.
                        if (myPlayer.hasMuzzleFlash && myPlayer.currentWeapon != 7 && myPlayer.currentWeapon != 9)
                        {
                            spriteBatch.Draw(TEXmuzzleFlash[randomizer.Next(1, 13)], new Vector2(myPlayer.convertedMuzzlePosition.X, myPlayer.convertedMuzzlePosition.Y), null, myPlayer.color, myPlayer.gunRotation - 0.1f, new Vector2(-player1.muzzleOffset.X + 200, TEXmuzzleFlash[1].Height / 2), 0.015f, SpriteEffects.FlipHorizontally, myPlayer.convertedMuzzlePosition.Z + 0.5f);
                            myPlayer.hasMuzzleFlash = false;
                        }
                    }
                }
            }
        }
         
        /// <summary>
        /// Each bullet list is transformed into view space through the camera view matrix followed
        /// by invertY. The result is stored in convertedPosition and then drawn.
        /// </summary>
        public void drawBulletPointSprites()
        {
            foreach (ZombieBullet myZombieBullet in myZombieBulletList)
            {
                // The result is written back onto the bullet, not kept in a local, so other passes
                // can reuse it.
                myZombieBullet.convertedPosition =
                    Vector3.Transform(new Vector3(
                        myZombieBullet.position.X,
                        myZombieBullet.position.Y,
                        myZombieBullet.position.Z),
                    fpsCam.viewMatrix * invertY);

 
                // The small depth offsets, 0.1 for zombie bullets and 0.5 for trails and bullets,
                // make them sort after other sprites at the same converted Z.
                spriteBatch.Draw(TEXzombieBullet, new Vector2(myZombieBullet.convertedPosition.X, myZombieBullet.convertedPosition.Y), null, myZombieBullet.color, myZombieBullet.rotation, myZombieBullet.origin, myZombieBullet.scale, SpriteEffects.FlipHorizontally, myZombieBullet.convertedPosition.Z + 0.1f);
            }
            foreach (BulletTrail myBulletTrail in myBulletTrailList)
            {
                myBulletTrail.convertedPosition =
                    Vector3.Transform(new Vector3(
                        myBulletTrail.position.X,
                        myBulletTrail.position.Y,
                        myBulletTrail.position.Z),
                    fpsCam.viewMatrix * invertY); 

                spriteBatch.Draw(myBulletTrail.texture, new Vector2(myBulletTrail.convertedPosition.X, myBulletTrail.convertedPosition.Y), null, myBulletTrail.color, myBulletTrail.rotation, myBulletTrail.origin,  myBulletTrail.scale, SpriteEffects.FlipHorizontally, myBulletTrail.convertedPosition.Z + 0.5f); 
            }
            foreach (Bullet myBullet in myBulletList)
            {
                // Positions are converted for every bullet type, including 7 and 9, which are not
                // drawn here, because drawAdditiveWeapons reads them.
                myBullet.convertedPosition =
                    Vector3.Transform(new Vector3(
                        myBullet.position.X,
                        myBullet.position.Y,
                        myBullet.position.Z),
                    fpsCam.viewMatrix * invertY); 

                if ((myBullet.type != 7) && (myBullet.type != 9))
                {
                    // A bullet stays hidden until it has travelled more than 5 units.
                    if (myBullet.distance > 5)
                    {
                        // A direction other than 1 or 2 draws nothing. Both branches use the same
                        // negated rotation and differ only in the flip.
                        if (myBullet.direction == 1)
                            spriteBatch.Draw(TEXbullet[myBullet.type], new Vector2(myBullet.convertedPosition.X, myBullet.convertedPosition.Y), null, myBullet.color, -myBullet.rotation, new Vector2(TEXbullet[myBullet.type].Width / 2, TEXbullet[myBullet.type].Height / 2), myBullet.scale, SpriteEffects.None, myBullet.convertedPosition.Z + 0.5f);
                        if (myBullet.direction == 2)
                            spriteBatch.Draw(TEXbullet[myBullet.type], new Vector2(myBullet.convertedPosition.X, myBullet.convertedPosition.Y), null, myBullet.color, -myBullet.rotation, new Vector2(TEXbullet[myBullet.type].Width / 2, TEXbullet[myBullet.type].Height / 2), myBullet.scale, SpriteEffects.FlipHorizontally, myBullet.convertedPosition.Z + 0.5f);
                    }
                }
            }
        }

         
        /// <summary>
        /// Uses the convertedPosition values set by drawBulletPointSprites this frame. Ordinary
        /// bullets get a small orange glow at alpha 50. Type 9 gets a larger, fainter glow at alpha
        /// 10, and its own sprite is drawn here with visualRotation once it passes 20 units. Type 7
        /// gets neither glow nor sprite.
        /// </summary>
        public void drawAdditiveWeapons()
        {
            foreach (Bullet myBullet in myBulletList)
            {
                if ((myBullet.type != 7) && (myBullet.type != 9))
                {
                    // Unlike the sprite in drawBulletPointSprites, this glow has no distance
                    // check, so it appears from the first frame.
                    spriteBatch.Draw(TEXglow, new Vector2(myBullet.convertedPosition.X, myBullet.convertedPosition.Y), null, new Color(255, 150, 0, 50), 0, new Vector2(100, 100), 0.01f, SpriteEffects.None, myBullet.convertedPosition.Z);
                }
                if ((myBullet.type == 9) && (myBullet.distance > 20))
                {
                    spriteBatch.Draw(TEXglow, new Vector2(myBullet.convertedPosition.X, myBullet.convertedPosition.Y), null, new Color(255, 85, 0, 10), 0, new Vector2(100, 100), 0.05f, SpriteEffects.None, myBullet.convertedPosition.Z);
                    spriteBatch.Draw(TEXbullet[myBullet.type], new Vector2(myBullet.convertedPosition.X, myBullet.convertedPosition.Y), null, myBullet.color, myBullet.visualRotation, new Vector2(TEXbullet[myBullet.type].Width / 2, TEXbullet[myBullet.type].Height / 2), myBullet.scale, SpriteEffects.None, myBullet.convertedPosition.Z + 0.5f); 
                }
            }
        }
            
      } 
}
