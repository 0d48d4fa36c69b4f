/*
 * Draws each frame as either a menu screen or the game, and holds the helpers that drawing and
 * game setup share. Draw picks a menu screen from manager.menuScreen, with the highlighted entry
 * from manager.menuItem, or, when no menu is open, the running game or an end screen from
 * player1.winCondition. The menu screens rely on drawStandardCentered for shadowed, horizontally
 * centred text. The 3D helpers reset device states that SpriteBatch leaves behind and take their
 * view and projection from fpsCam. The frame-stepping helpers advance sprite animation on a
 * per-call counter. initializePlayers and initializeIntersection fill the player lists and
 * intersectionGame with the settings that later updates and draws read.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using System;
using System.IO.IsolatedStorage;

namespace Geriatrix3D
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Runs once per frame. The menu and game branches exclude each other because they test the
        /// same bool. Both end by falling through to base.Draw, so game components still draw after
        /// everything here.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // Called before the clear, so the clear and every draw that follows come after
            // whatever it sets up for this frame.
            bloom.BeginDraw();

            GraphicsDevice.Clear(Color.Black);

            // One SpriteBatch Begin/End pair wraps every menu screen. Each screen is its own if on
            // menuScreen. Only 0–6 and 10 have cases, so any other value shows just the black
            // clear.
            if (manager.menu == true)
            {
                spriteBatch.Begin();

                if (manager.menuScreen == 0)
                {
                    // Screen 0 stretches the video player's current frame over the whole screen.
                    spriteBatch.Draw(videoPlayer.GetTexture(), new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                }

                if (manager.menuScreen == 1) 
                {
                    spriteBatch.Draw(TEXtitlePage, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                    // The curtain is drawn as a 175-pixel band starting 200 pixels above the
                    // bottom edge. It is tinted black at alpha 200, darkening the strip behind the
                    // join list that starts at y 525.
                    spriteBatch.Draw(TEXcurtain, new Rectangle(0, (screenHeight-200), screenWidth, 175), new Color(0, 0, 0, 200));

                    // With button 0, customHeight is an absolute pixel row, so rows 525–650 do not
                    // scale with screen height.
                    drawStandardCentered("PLAYERS JOINED", screenWidth,screenHeight, 525, 0, Color.GreenYellow, FONTcordia, spriteBatch);

                    
                    // Rows read the joined count, not individual slots, so players are assumed to
                    // join in order. With playersJoined = 2, rows one and two read Ready and rows
                    // three and four read Press Start.
                    if (manager.playersJoined < 1)
                        drawStandardCentered("PLAYER ONE - Press Start", screenWidth, screenHeight, 550, 0, Color.White, FONTcordia, spriteBatch);

                    
                    else drawStandardCentered("PLAYER ONE - Ready", screenWidth, screenHeight, 550, 0, Color.Yellow, FONTcordia, spriteBatch);

                    if (manager.playersJoined < 2)
                        drawStandardCentered("PLAYER TWO - Press Start", screenWidth, screenHeight, 575, 0, Color.White, FONTcordia, spriteBatch);

                    else drawStandardCentered("PLAYER TWO - Ready", screenWidth, screenHeight, 575, 0, Color.Yellow, FONTcordia, spriteBatch);

                    if (manager.playersJoined < 3)
                        drawStandardCentered("PLAYER THREE - Press Start", screenWidth, screenHeight, 600, 0, Color.White, FONTcordia, spriteBatch);

                    else drawStandardCentered("PLAYER THREE - Ready", screenWidth, screenHeight, 600, 0, Color.Yellow, FONTcordia, spriteBatch);

                    if (manager.playersJoined < 4)
                        drawStandardCentered("PLAYER FOUR - Press Start ", screenWidth, screenHeight, 625, 0, Color.White, FONTcordia, spriteBatch);

                    else drawStandardCentered("PLAYER FOUR - Ready", screenWidth, screenHeight, 625, 0, Color.Yellow, FONTcordia, spriteBatch);

                    // The begin prompt appears only once at least one player has joined.
                    if (manager.playersJoined > 0)
                        drawStandardCentered("PRESS A TO BEGIN (Player One)", screenWidth, screenHeight, 650, 0, Color.Yellow, FONTcordia, spriteBatch);

                    // Both conditions must hold, so a purchased copy never shows the notice even
                    // if trialModeExceeded stays set. A customHeight of 0.2f is a pixel row, which
                    // puts the text at the top edge.
                    if (manager.trialModeExceeded == true && Guide.IsTrialMode == true)
                        drawStandardCentered("TRIAL LIMITATION EXCEEDED. PLEASE PURCHASE TO CONTINUE", screenWidth, screenHeight, 0.2f, 0, Color.Yellow, FONT28days, spriteBatch);
                
                }

                if (manager.menuScreen == 2)
                {
                    spriteBatch.Draw(TEXtitlePage, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                    spriteBatch.Draw(TEXcurtain, new Rectangle(0,0,screenWidth,screenHeight), new Color(0,0,0,200));
                    // Entries sit 50 pixels apart from y 250. The entry whose number equals
                    // menuItem is yellow and the rest are white.
                    drawStandardCentered("MAIN MENU", screenWidth, screenHeight, 200, 0, Color.GreenYellow, FONT28days, spriteBatch);

                    if (manager.menuItem == 1)
                        drawStandardCentered("NEW GAME", screenWidth, screenHeight, 250, 0, Color.Yellow, FONT28days, spriteBatch);
                    else drawStandardCentered("NEW GAME", screenWidth, screenHeight, 250, 0, Color.White, FONT28days, spriteBatch);

                    if (manager.menuItem == 2)
                        drawStandardCentered("CONTINUE GAME", screenWidth, screenHeight, 300, 0, Color.Yellow, FONT28days, spriteBatch);
                    else drawStandardCentered("CONTINUE GAME", screenWidth, screenHeight, 300, 0, Color.White, FONT28days, spriteBatch);

                    if (manager.menuItem == 3)
                        drawStandardCentered("OPTIONS", screenWidth, screenHeight, 350, 0, Color.Yellow, FONT28days, spriteBatch);
                    else drawStandardCentered("OPTIONS", screenWidth, screenHeight, 350, 0, Color.White, FONT28days, spriteBatch);

                    if (manager.menuItem == 4)
                        drawStandardCentered("HOW TO PLAY", screenWidth, screenHeight, 400, 0, Color.Yellow, FONT28days, spriteBatch);
                    else drawStandardCentered("HOW TO PLAY", screenWidth, screenHeight, 400, 0, Color.White, FONT28days, spriteBatch);

                    if (manager.menuItem == 5)
                        drawStandardCentered("QUIT GAME", screenWidth, screenHeight, 450, 0, Color.Yellow, FONT28days, spriteBatch);
                    else drawStandardCentered("QUIT GAME", screenWidth, screenHeight, 450, 0, Color.White, FONT28days, spriteBatch);

                    // The sixth entry is drawn only in trial mode, so outside trial the visible
                    // list stops at QUIT GAME.
                    if (Guide.IsTrialMode == true)
                    {
                        if (manager.menuItem == 6)
                            drawStandardCentered("BUY GAME", screenWidth, screenHeight, 500, 0, Color.Yellow, FONT28days, spriteBatch);
                        else drawStandardCentered("BUY GAME", screenWidth, screenHeight, 500, 0, Color.White, FONT28days, spriteBatch);

                        // Only the flag is tested here, because the enclosing block already
                        // requires trial mode.
                        if (manager.trialModeExceeded == true)
                            drawStandardCentered("TRIAL LIMITATION EXCEEDED. PLEASE PURCHASE TO CONTINUE",screenWidth,screenHeight, 0.2f, 0, Color.Yellow, FONT28days, spriteBatch);
                    }
                
                }


                if (manager.menuScreen == 3) //warning about new game
                {
                    spriteBatch.Draw(TEXtitlePage, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                    spriteBatch.Draw(TEXcurtain, new Rectangle(0, 0, screenWidth, screenHeight), new Color(0, 0, 0, 200));
                    drawStandardCentered("WARNING: SAVED DATA MAY BE OVERWRITTEN", screenWidth, screenHeight, 300, 0, Color.GreenYellow, FONT28days, spriteBatch);
                 
                    if (manager.menuItem == 1)
                        drawStandardCentered("START A NEW GAME", screenWidth, screenHeight, 350, 0, Color.Yellow, FONT28days, spriteBatch);
                    else drawStandardCentered("START A NEW GAME", screenWidth, screenHeight, 350, 0, Color.White, FONT28days, spriteBatch);

                    if (manager.menuItem == 2)
                        drawStandardCentered("MAIN MENU", screenWidth, screenHeight, 400, 0, Color.Yellow, FONT28days, spriteBatch);
                    else drawStandardCentered("MAIN MENU", screenWidth, screenHeight, 400, 0, Color.White, FONT28days, spriteBatch);

                    if (manager.trialModeExceeded == true && Guide.IsTrialMode == true)
                        drawStandardCentered("TRIAL LIMITATION EXCEEDED. PLEASE PURCHASE TO CONTINUE",screenWidth,screenHeight, 0.2f, 0, Color.Yellow, FONT28days, spriteBatch);
                }

                if (manager.menuScreen == 4) //warning about continue saved game
                {
                    spriteBatch.Draw(TEXtitlePage, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                    spriteBatch.Draw(TEXcurtain, new Rectangle(0, 0, screenWidth, screenHeight), new Color(0, 0, 0, 200));
                    drawStandardCentered("CONTINUE FROM LAST SAVED GAME?", screenWidth, screenHeight, 300, 0, Color.GreenYellow, FONT28days, spriteBatch);

                    if (manager.menuItem == 1)
                        drawStandardCentered("OKAY", screenWidth, screenHeight, 350, 0, Color.Yellow, FONT28days, spriteBatch);
                    else drawStandardCentered("OKAY", screenWidth, screenHeight, 350, 0, Color.White, FONT28days, spriteBatch);

                    if (manager.menuItem == 2)
                        drawStandardCentered("MAIN MENU", screenWidth, screenHeight, 400, 0, Color.Yellow, FONT28days, spriteBatch);
                    else drawStandardCentered("MAIN MENU", screenWidth, screenHeight, 400, 0, Color.White, FONT28days, spriteBatch);

                    if (manager.trialModeExceeded == true && Guide.IsTrialMode == true)
                        drawStandardCentered("TRIAL LIMITATION EXCEEDED. PLEASE PURCHASE TO CONTINUE",screenWidth,screenHeight, 0.2f, 0, Color.Yellow, FONT28days, spriteBatch);
                }

                if (manager.menuScreen == 5) //options
                {
                    spriteBatch.Draw(TEXtitlePage, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                    spriteBatch.Draw(TEXcurtain, new Rectangle(0, 0, screenWidth, screenHeight), new Color(0, 0, 0, 200));
                    drawStandardCentered("OPTIONS", screenWidth, screenHeight, 250, 0, Color.GreenYellow, FONT28days, spriteBatch);

                    // String concatenation shows manager.sound through its ToString form. The
                    // MUSIC row below does the same with manager.music.
                    if (manager.menuItem == 1)
                        drawStandardCentered("SOUND: " + manager.sound, screenWidth, screenHeight, 300, 0, Color.Yellow, FONT28days, spriteBatch);
                    else drawStandardCentered("SOUND: " + manager.sound, screenWidth, screenHeight, 300, 0, Color.White, FONT28days, spriteBatch);

                    if (manager.menuItem == 2)
                        drawStandardCentered("MUSIC: " + manager.music, screenWidth, screenHeight, 350, 0, Color.Yellow, FONT28days, spriteBatch);
                    else drawStandardCentered("MUSIC: " + manager.music, screenWidth, screenHeight, 350, 0, Color.White, FONT28days, spriteBatch);

                    if (manager.menuItem == 3)
                        drawStandardCentered("MAIN MENU", screenWidth, screenHeight, 400, 0, Color.Yellow, FONT28days, spriteBatch);
                    else drawStandardCentered("MAIN MENU", screenWidth, screenHeight, 400, 0, Color.White, FONT28days, spriteBatch);

                    
                }

                if (manager.menuScreen == 6) //how to play
                {

                    spriteBatch.Draw(TEXtitlePage, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                    spriteBatch.Draw(TEXcurtain, new Rectangle(0, 0, screenWidth, screenHeight), new Color(0, 0, 0, 200));

                    // The how-to-play image is drawn with an untinted White, so wherever its own
                    // alpha is low the darkened title page behind it shows through.
                    spriteBatch.Draw(TEXhowToPlay, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                }

                // Screen 10 offers going back to the main menu or quitting, with the same 50-pixel
                // spacing as the other menus.
                if (manager.menuScreen == 10)
                {
                    spriteBatch.Draw(TEXtitlePage, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                    spriteBatch.Draw(TEXcurtain, new Rectangle(0, 0, screenWidth, screenHeight), new Color(0, 0, 0, 200));
                    drawStandardCentered("RETURN TO DASHBOARD?", screenWidth, screenHeight, 300, 0, Color.GreenYellow, FONT28days, spriteBatch);

                    if (manager.menuItem == 1)
                        drawStandardCentered("MAIN MENU", screenWidth, screenHeight, 350, 0, Color.Yellow, FONT28days, spriteBatch);
                    else drawStandardCentered("MAIN MENU", screenWidth, screenHeight, 350, 0, Color.White, FONT28days, spriteBatch);

                    if (manager.menuItem == 2)
                        drawStandardCentered("QUIT GAME", screenWidth, screenHeight, 400, 0, Color.Yellow, FONT28days, spriteBatch);
                    else drawStandardCentered("QUIT GAME", screenWidth, screenHeight, 400, 0, Color.White, FONT28days, spriteBatch);
                }

                spriteBatch.End();
            }

            // During play, only player one's winCondition picks the picture. 0 draws the live
            // game, 1 the lost page and 2 the win page. Any other value draws nothing but the
            // clear.
            if (manager.menu == false)
            {
                if (player1.winCondition == 0)
                {
                    // manager.mainGame chooses between the two game views. The two ifs test
                    // opposite values, so exactly one of them runs.
                    if (manager.mainGame)
                        drawMainGame();
                    if (!manager.mainGame)
                        drawIntersectionGame();
                }

                else if (player1.winCondition == 1)
                {
                    spriteBatch.Begin();
                    spriteBatch.Draw(TEXlostPage, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                    spriteBatch.Draw(TEXlostText, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                    // The curtain goes on last, tinted by manager.curtainColor, so the alpha of
                    // that colour decides how far the end screen is faded out.
                    spriteBatch.Draw(TEXcurtain, new Rectangle(0, 0, screenWidth, screenHeight), manager.curtainColor);
                    spriteBatch.End();
                
                }
                else if (player1.winCondition == 2)
                {
                    spriteBatch.Begin();
                    spriteBatch.Draw(TEXwinPage, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                    spriteBatch.Draw(TEXwinText, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                    spriteBatch.Draw(TEXcurtain, new Rectangle(0, 0, screenWidth, screenHeight), manager.curtainColor);
                    spriteBatch.End();
                
                
                }
            }
            base.Draw(gameTime);
        }

        /// <summary>
        /// Draws a model with a fixed light and optional linear black fog, using fpsCam's view and
        /// projection. The device states are reset first, because SpriteBatch leaves blending,
        /// depth and sampling in 2D settings that would break depth testing for 3D meshes.
        /// </summary>
        public void drawVector2Model(Model model, Vector3 position, float rotationX, float rotationY, float rotationZ, float scale, bool fogEnabled)
        {
            Matrix[] modelTransforms = new Matrix[model.Bones.Count];
            // Absolute bone transforms give each mesh its place inside the model. Without them,
            // every mesh would draw at the model origin.
            model.CopyAbsoluteBoneTransformsTo(modelTransforms);

            GraphicsDevice.BlendState = BlendState.Opaque;
            GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;

            foreach (ModelMesh mesh in model.Meshes)
            {
                // foreach casts each effect to BasicEffect, so a mesh using any other effect type
                // throws InvalidCastException here.
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.DirectionalLight0.Enabled = true;
                    // The light points down and into negative Z.
                    effect.DirectionalLight0.Direction = new Vector3(0.0f, -0.5f, -1.0f);
                    effect.PreferPerPixelLighting = true;

                    effect.FogEnabled = fogEnabled;
                    effect.FogColor = Color.Black.ToVector3();
                    effect.FogStart = 0f;
                    // Fog is linear and black between distances 0 and 150, so a surface 75 units
                    // from the camera is about half faded to black. Anything past 150 is fully
                    // black.
                    effect.FogEnd = 150f;

                    // XNA multiplies row vectors, so the steps apply left to right: the bone
                    // transform, then scale, then rotations about X, Y and Z in that order, then
                    // the move to position. Reordering these changes the result; for example,
                    // translating before rotating would swing the model around the world origin.
                    effect.World = modelTransforms[mesh.ParentBone.Index] * Matrix.CreateScale(scale) * Matrix.CreateRotationX(rotationX) * Matrix.CreateRotationY(rotationY) * Matrix.CreateRotationZ(rotationZ) * Matrix.CreateTranslation(position);
                    effect.View = fpsCam.viewMatrix;
                    effect.Projection = fpsCam.projectionMatrix;
                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// Draws the sky box as a 500-times scaled model, turned half a turn about Y and centred on
        /// the camera's position. Because it moves with the camera, the player can never approach
        /// its walls. SkyBoxMatrix must already hold at least as many entries as SkyBox has bones.
        /// </summary>
        public void drawSkyBox()
        {
            GraphicsDevice.BlendState = BlendState.Opaque;
            GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;

            //skybox
            SkyBox.CopyAbsoluteBoneTransformsTo(SkyBoxMatrix);

            foreach (ModelMesh mesh in SkyBox.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    // Only DirectionalLight0 is switched on here. Fog and the other lighting
                    // settings keep whatever values the effect already carries.
                    effect.DirectionalLight0.Enabled = true;

                    effect.World = SkyBoxMatrix[mesh.ParentBone.Index] * Matrix.CreateScale(500) * Matrix.CreateRotationY(MathHelper.Pi) * Matrix.CreateTranslation(fpsCam.Position);
                    effect.View = fpsCam.viewMatrix;
                    effect.Projection = fpsCam.projectionMatrix;
                }
                mesh.Draw();

            }
        }


        /// <summary>
        /// Centres text horizontally and draws it twice: first a black shadow with the same alpha
        /// as drawColor, so fading text fades its shadow too, then the coloured text on top. Button
        /// 0 uses customHeight as the pixel row and shifts the shadow 4 pixels. Buttons 1–4 ignore
        /// customHeight, sit 25 pixels right of centre at 65, 70, 75 or 80 percent of the
        /// screenHeight field, and shift the shadow 3 pixels. Any other button value draws nothing.
        /// </summary>
        public void drawStandardCentered(string text, int ScreenWidth, int ScreenHeight, float customHeight,
            int button, Color drawColor, SpriteFont spriteFont, SpriteBatch spriteBatch)
        {
            Vector2 textSize = spriteFont.MeasureString(text);

            // Integer division rounds the start down. At width 1280 with text 200 pixels wide, 640
            // − 100 gives 540, so the shadow lands at x 544 and the text at x 540.
            int textStartX = (ScreenWidth / 2) - ((int)textSize.X / 2);
            int textY = (int)(ScreenHeight * 0.7f);

            float paraOffset = 0.0f;
            
            if (screenWidth == 1280) paraOffset = 0.4f;
            if (screenWidth == 1920) paraOffset = 0.6f;

            if (button == 0)
            {
                
                textStartX = (ScreenWidth / 2) - ((int)textSize.X / 2);

                spriteBatch.DrawString(spriteFont, text, 
                    new Vector2(textStartX + 4, customHeight + 4),
                    new Color(0, 0, 0, (int)drawColor.A));
               
               spriteBatch.DrawString(spriteFont, text, new Vector2(textStartX, customHeight), drawColor);
            }
            if (button == 1)
            {
                spriteBatch.DrawString(spriteFont, text, 
                    new Vector2(textStartX + 25 + 3,
                        (screenHeight * 0.65f) + 3),
                        new Color(0, 0, 0, (int)drawColor.A));

                spriteBatch.DrawString(spriteFont, text, new Vector2(textStartX + 25, screenHeight * 0.65f), drawColor);
            }
            if (button == 2)
            {
                spriteBatch.DrawString(spriteFont, text, new Vector2(textStartX + 25 + 3, 
                    (screenHeight * 0.7f) + 3), 
                    new Color(0, 0, 0, (int)drawColor.A));

                spriteBatch.DrawString(spriteFont, text, new Vector2(textStartX + 25, screenHeight * 0.7f), drawColor);
            }
            if (button == 3)
            {
                spriteBatch.DrawString(spriteFont, text, new Vector2(textStartX + 25 + 3,
                    (screenHeight * 0.75f) + 3),
                    new Color(0, 0, 0, (int)drawColor.A));

                spriteBatch.DrawString(spriteFont, text, new Vector2(textStartX + 25, screenHeight * 0.75f), drawColor);
            }
            if (button == 4)
            {
                spriteBatch.DrawString(spriteFont, text, new Vector2(textStartX + 25 + 3,
                   (screenHeight * 0.8f) + 3),
                    new Color(0, 0, 0, (int)drawColor.A));

                spriteBatch.DrawString(spriteFont, text, new Vector2(textStartX + 25, screenHeight * 0.8f), drawColor);
            }
        }

        /// <summary>
        /// Advances a player's animation frame only when its call counter reaches frameSpeed. With
        /// frameSpeed 3, the frame changes on every third call; a value of 1 or less changes it on
        /// every call. Forward play wraps past endFrame back to startFrame; reverse play wraps
        /// below startFrame to endFrame.
        /// </summary>
        public void updatePlayerFrames(Player player, bool inReverse, int startFrame, int endFrame, int frameSpeed)
        {

            player.frameTimer++;

            //faster frames for faster runner
            if (player.frameTimer >= frameSpeed)
            {
                player.frameTimer = 0; 

                if (inReverse == false)
                {
                    player.frame += 1;

                    if (player.frame > endFrame)
                        player.frame = startFrame;

                    // A footstep plays only when the new frame is exactly 1 or 8, so a frame range
                    // that contains neither stays silent. Next(1, 6) excludes its upper bound and
                    // returns 1 to 5, so FXfeet1 needs at least six entries and index 0 is never
                    // played.
                    if (player.frame == 1)
                        FXfeet1[randomizer.Next(1, 6)].Play();
                    if (player.frame == 8)
                        FXfeet1[randomizer.Next(1, 6)].Play();
                }

                else
                {
                    player.frame -= 1; //backward

                    if (player.frame < startFrame)
                        player.frame = endFrame; //go to last frame


                    if (player.frame == 1)
                        FXfeet1[randomizer.Next(1, 6)].Play();
                    if (player.frame == 8)
                        FXfeet1[randomizer.Next(1, 6)].Play();
                }
            }

        }

        /// <summary>
        /// Steps a zombie's animation frame with the same counter and wrapping rules as
        /// updatePlayerFrames, but plays no sounds.
        /// </summary>
        public void updateZombieFrames(Zombie zombie, bool inReverse, int startFrame, int endFrame, int frameSpeed)
        {

            zombie.frameTimer++;

            //faster frames for faster runner
            if (zombie.frameTimer >= frameSpeed)
            {
                zombie.frameTimer = 0; 

                if (inReverse == false)
                {
                    zombie.frame += 1;

                    if (zombie.frame > endFrame)
                        zombie.frame = startFrame;
                }

                else
                {
                    zombie.frame -= 1; //backward

                    if (zombie.frame < startFrame)
                        zombie.frame = endFrame; //go to last frame

                }
            }

        }

        /// <summary>
        /// Counts and sets up each active player for both game modes. For each active flag it adds
        /// a new IntersectionPlayer to myIntersectionPlayerList and configures the matching
        /// player1–player4 object before adding it to myPlayerList. This method only appends to the
        /// lists and never clears them. Inactive players are skipped entirely, so list order
        /// follows player number among the active ones.
        /// </summary>
        public void initializePlayers(bool player1active, bool player2active, bool player3active, bool player4active)
        {
            // The count restarts at 0 here and rises by one for each active flag.
            intersectionGame.players = 0;

            intersectionGame.player1Active = player1active;
            intersectionGame.player2Active = player2active;
            intersectionGame.player3Active = player3active;
            intersectionGame.player4Active = player4active;

            if (player1active == true)
            {
                intersectionGame.players += 1;

                // The intersectionPlayer field gets a new object in each block. After the method,
                // it refers to the last active player's object.
                intersectionPlayer = new IntersectionPlayer();
                // Intersection players line up on the bottom edge at centre −300, −150, +150 and
                // +300. At width 1280 these are x 340, 490, 790 and 940, and each origin is the
                // centre of TEXintersectionGramps[1].
                intersectionPlayer.position.X = (screenWidth / 2) - 300;
                intersectionPlayer.position.Y = screenHeight;
                intersectionPlayer.origin.X = TEXintersectionGramps[1].Width / 2;
                intersectionPlayer.origin.Y = TEXintersectionGramps[1].Height / 2;
                intersectionPlayer.playerNumber = 1;
                intersectionPlayer.markerColor = new Color(0, 0, 255, 60);

                myIntersectionPlayerList.Add(intersectionPlayer);

                // Each active player gets its own non-looping flame-thrower sound instance, so one
                // player's flame sound can play and stop apart from the others.
                player1.FXflameThrowerInstance = FXflameThrower.CreateInstance();
                player1.FXflameThrowerInstance.IsLooped = false;

                player1.indexNumber = 1;
                player1.boundingSphere = new BoundingSphere(player1.position, 10);
                player1.origin.X = TEXwalk[1].Width / 2;
                player1.origin.Y = TEXwalk[1].Height / 2;
                // Main-game start points are (0,0,50), (−10,0,50), (10,0,30) and (10,0,50) for
                // players one to four. Marker colours use alpha 100 here, against 60 on the
                // intersection markers.
                player1.position = new Vector3(0, 0, 50);
                player1.isActive = true;
                player1.markerColor = new Color(0, 0, 255, 100);

                myPlayerList.Add(player1);
            }

            if (player2active == true)
            {
                intersectionGame.players += 1;

                intersectionPlayer = new IntersectionPlayer();
                intersectionPlayer.position.X = (screenWidth / 2) - 150;
                intersectionPlayer.position.Y = screenHeight;
                intersectionPlayer.origin.X = TEXintersectionGramps[1].Width / 2;
                intersectionPlayer.origin.Y = TEXintersectionGramps[1].Height / 2;
                intersectionPlayer.playerNumber = 2;
                intersectionPlayer.markerColor = new Color(255, 0, 0, 60);

                myIntersectionPlayerList.Add(intersectionPlayer);
                    
                player2.FXflameThrowerInstance = FXflameThrower.CreateInstance();
                player2.FXflameThrowerInstance.IsLooped = false;

                player2.indexNumber = 2;
                player2.origin.X = TEXwalk[1].Width / 2;
                player2.origin.Y = TEXwalk[1].Height / 2;
                player2.position = new Vector3(-10, 0, 50);
                player2.isActive = true;
                player2.markerColor = new Color(255, 0, 0, 100);

                myPlayerList.Add(player2);
            }

            if (player3active == true)
            {
                intersectionGame.players += 1;

                intersectionPlayer = new IntersectionPlayer();
                intersectionPlayer.position.X = (screenWidth / 2) + 150;
                intersectionPlayer.position.Y = screenHeight;
                intersectionPlayer.origin.X = TEXintersectionGramps[1].Width / 2;
                intersectionPlayer.origin.Y = TEXintersectionGramps[1].Height / 2;
                intersectionPlayer.playerNumber = 3;
                intersectionPlayer.markerColor = new Color(0, 255, 0, 60);

                myIntersectionPlayerList.Add(intersectionPlayer);

                player3.FXflameThrowerInstance = FXflameThrower.CreateInstance();
                player3.FXflameThrowerInstance.IsLooped = false;

                player3.indexNumber = 3;
                player3.origin.X = TEXwalk[1].Width / 2;
                player3.origin.Y = TEXwalk[1].Height / 2;
                player3.position = new Vector3(10, 0, 30);
                player3.markerColor = new Color(0, 255, 0, 100);
                player3.isActive = true;
                
                myPlayerList.Add(player3);
            }

            if (player4active == true)
            {
                intersectionGame.players += 1;

                intersectionPlayer = new IntersectionPlayer();
                intersectionPlayer.position.X = (screenWidth / 2) + 300;
                intersectionPlayer.position.Y = screenHeight;
                intersectionPlayer.origin.X = TEXintersectionGramps[1].Width / 2;
                intersectionPlayer.origin.Y = TEXintersectionGramps[1].Height / 2;
                intersectionPlayer.playerNumber = 4;
                intersectionPlayer.markerColor = new Color(255, 255, 0, 60);

                myIntersectionPlayerList.Add(intersectionPlayer);

                player4.FXflameThrowerInstance = FXflameThrower.CreateInstance();
                player4.FXflameThrowerInstance.IsLooped = false;

                player4.indexNumber = 4;
                player4.origin.X = TEXwalk[1].Width / 2;
                player4.origin.Y = TEXwalk[1].Height / 2;
                player4.position = new Vector3(10, 0, 50);
                player4.markerColor = new Color(255, 255, 0, 100);
                player4.isActive = true;
          
                myPlayerList.Add(player4);
            }
  
            // The count is copied so other code can read it from manager. For example, flags true,
            // false, true, false give 2, and the lists then hold players one and three in that
            // order, each still carrying its own number.
            manager.numberOfPlayers = intersectionGame.players;
        }




        /// <summary>
        /// Copies the lane speeds, directions and intensities, along with the minimum car speed and
        /// the false-teeth timings, into intersectionGame. It also resets the collected and exited
        /// counters and starts the background sound. A falseTeethTarget of 0 switches the
        /// false-teeth game off and leaves the old target in place. A nonzero target only sets the
        /// target, and falseTeethGame keeps its current value.
        /// </summary>
        public void initializeIntersection(int lane1Speed, int lane2Speed, int lane3Speed, int lane4Speed,
                                                    int lane1Direction, int lane2Direction, int lane3Direction, int lane4Direction,
                                                    int lane1Intensity, int lane2Intensity, int lane3Intensity, int lane4Intensity,
                                                    int minSpawnSpeed, int falseTeethTarget, int falseTeethSpawnSpeed, int falseTeethDuration)
        {

            if (falseTeethTarget == 0)
                intersectionGame.falseTeethGame = false;
            else intersectionGame.falseTeethTarget = falseTeethTarget;

            // Both counters are reset so that a new intersection run does not inherit totals from
            // an earlier one.
            intersectionGame.falseTeethCollected = 0;
           intersectionGame.activePlayersExited = 0;

            intersectionGame.minCarSpeed = minSpawnSpeed;
            intersectionGame.falseTeethSpawnSpeed = falseTeethSpawnSpeed;
            intersectionGame.falseTeethDuration = falseTeethDuration;

            intersectionGame.lane1Speed = lane1Speed;
            intersectionGame.lane2Speed = lane2Speed;
            intersectionGame.lane3Speed = lane3Speed;
            intersectionGame.lane4Speed = lane4Speed;

            intersectionGame.lane1Direction = lane1Direction;
            intersectionGame.lane2Direction = lane2Direction;
            intersectionGame.lane3Direction = lane3Direction;
            intersectionGame.lane4Direction = lane4Direction;

            intersectionGame.lane1Intensity = lane1Intensity;
            intersectionGame.lane2Intensity = lane2Intensity;
            intersectionGame.lane3Intensity = lane3Intensity;
            intersectionGame.lane4Intensity = lane4Intensity;

            // The intersection background sound starts as soon as the settings are in place.
            FXintersectionBackgroundInstance.Play();

        }
    }
}
