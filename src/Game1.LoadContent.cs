/*
 * Loads every texture, sound, song, font, model and the intro video that the game uses through the
 * shared ContentManager, storing each in a Game1 field, and builds the BasicEffect and SpriteBatch
 * used for drawing. It then sets the music and effect volumes and starts the intro video as its
 * last step. Most asset arrays are filled from index 1 upward, so slot 0 is never assigned here,
 * and a few slots in the middle are skipped. The method only assigns array elements, so every
 * array must already exist with enough length, and fpsCam, invertY and videoPlayer must be set up
 * before it runs.
 */
#pragma warning disable 1591

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace Geriatrix3D {
    public partial class Game1 : Microsoft.Xna.Framework.Game {
        #region Load Content
        /// <summary>
        /// XNA calls this override once during startup, after the GraphicsDevice exists, which is
        /// why the effect and sprite batch can be created here. Content.Load throws if an asset is
        /// missing, which stops loading partway and leaves every later field unset.
        /// </summary>
        protected override void LoadContent()
        {
            // Load textures and sounds 
            TEXcurtain = Content.Load<Texture2D>(@"Textures\HUD\Curtain");

            // Camera matrices
            viewFrustrum = new BoundingFrustum(Matrix.Identity);
            // With VertexColorEnabled on, any vertices drawn through this effect must carry a
            // colour as well as a texture coordinate; the texture colour is multiplied by the
            // vertex colour.
            basicEffect = new BasicEffect(GraphicsDevice) { TextureEnabled = true, VertexColorEnabled = true };
            basicEffect.World = invertY;
            basicEffect.View = Matrix.Identity;
            // Matrix is a struct, so the camera's projection is copied at load time; a later
            // change to fpsCam.projectionMatrix reaches the effect only if it is assigned here
            // again.
            basicEffect.Projection = fpsCam.projectionMatrix;
            // SpriteBatch needs the graphics device, so it can only be built here or later.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            FXheavyHit = Content.Load<SoundEffect>(@"Sound\HeavyHit");
            FXzing = Content.Load<SoundEffect>(@"Sound\Zing");


            TEXzombieBullet = Content.Load<Texture2D>(@"Textures\ZombieBullet");
            TEXtitlePage = Content.Load<Texture2D>(@"Menu\Title-Page");
            // Loaded here but only played at the end of the method, once every other asset is in
            // memory.
            introVideo = Content.Load<Video>(@"Menu\Logo");       
            // Songs are played through MediaPlayer, unlike SoundEffect assets, so their loudness
            // follows MediaPlayer.Volume set further down.
            SONGretroBeat = Content.Load<Song>(@"Music\RetroBeat");
            SONGroadCrossing = Content.Load<Song>(@"Music\RoadCrossing");
            SONGstreets = Content.Load<Song>(@"Music\Streets");
            FONT28days = Content.Load<SpriteFont>(@"Text\28Days");
            FONTcordia = Content.Load<SpriteFont>(@"Text\Cordia");

            // Loads Top-gramp-1 to Top-gramp-8 into indices 1 to 8, so the array needs a length of
            // at least 9.
            for (int n = 1; n <= 8; n++) TEXintersectionGramps[n] = Content.Load<Texture2D>(@"IntersectionGame\Gramps\Top-gramp-" + n);

            TEXplayerMarker = Content.Load<Texture2D>(@"Textures\PlayerMarker");
            TEXplayerMarker2 = Content.Load<Texture2D>(@"Textures\PlayerMarker2");
            TEXhowToPlay = Content.Load<Texture2D>(@"Menu\HowToPlay");
            FONTintersectionText = Content.Load<SpriteFont>(@"IntersectionGame\SpriteFont1");

            TEXintersectionScene = Content.Load<Texture2D>(@"IntersectionGame\IntersectionScene");
            // Slots 1 to 5 hold cars, 6 the truck and 7 the ambulance, so the array needs a length
            // of at least 8.
            TEXintersectionCar[1] = Content.Load<Texture2D>(@"IntersectionGame\Car-1");
            TEXintersectionCar[2] = Content.Load<Texture2D>(@"IntersectionGame\Car-2");
            TEXintersectionCar[3] = Content.Load<Texture2D>(@"IntersectionGame\Car-3");
            TEXintersectionCar[4] = Content.Load<Texture2D>(@"IntersectionGame\Car-4");
            TEXintersectionCar[5] = Content.Load<Texture2D>(@"IntersectionGame\Car-5");
            TEXintersectionCar[6] = Content.Load<Texture2D>(@"IntersectionGame\Truck");
            TEXintersectionCar[7] = Content.Load<Texture2D>(@"IntersectionGame\Ambulance");

            // Slots 1 to 3 hold the first splat set (a, b, c) and slots 4 to 5 the second (a, b).
            TEXbloodSplat[1] = Content.Load<Texture2D>(@"Textures\Particles\BloodSplat1a");
            TEXbloodSplat[2] = Content.Load<Texture2D>(@"Textures\Particles\BloodSplat1b");
            TEXbloodSplat[3] = Content.Load<Texture2D>(@"Textures\Particles\BloodSplat1c");
            TEXbloodSplat[4] = Content.Load<Texture2D>(@"Textures\Particles\BloodSplat2a");
            TEXbloodSplat[5] = Content.Load<Texture2D>(@"Textures\Particles\BloodSplat2b");


            TEXcloud = Content.Load<Texture2D>(@"IntersectionGame\Clouds");
            TEXskidMark = Content.Load<Texture2D>(@"IntersectionGame\SkidMark");
            TEXhealthBar = Content.Load<Texture2D>(@"IntersectionGame\HealthBar");
            TEXfade = Content.Load<Texture2D>(@"IntersectionGame\Fade");

            FXintersectionBackground = Content.Load<SoundEffect>(@"IntersectionGame\CitySound");
            // A separate instance is needed because a plain SoundEffect.Play call cannot loop or
            // be stopped later; IsLooped has to be set before the instance is first played.
            FXintersectionBackgroundInstance = FXintersectionBackground.CreateInstance();
            FXintersectionBackgroundInstance.IsLooped = true;
            FXcarHorn1 = Content.Load<SoundEffect>(@"IntersectionGame\CarHorn1");
            FXcarHorn2 = Content.Load<SoundEffect>(@"IntersectionGame\CarHorn2");
            FXtruckHorn = Content.Load<SoundEffect>(@"IntersectionGame\TruckHorn");
            FXvehicleImpact = Content.Load<SoundEffect>(@"IntersectionGame\VehicleImpact");
            FXskid = Content.Load<SoundEffect>(@"IntersectionGame\Skid");

            SkyBox = Content.Load<Model>(@"Models\Scenario\Skybox\skybox");
            // Sized to the skybox's bone count so it can hold one transform per bone, as
            // Model.CopyAbsoluteBoneTransformsTo expects.
            SkyBoxMatrix = new Matrix[SkyBox.Bones.Count];                     

            // The index order does not follow the file numbers: slot 2 holds Fence4 and slot 4
            // holds Fence2.
            MODfence[1] = Content.Load<Model>(@"Models\Scenario\Fences\Fence1");
            MODfence[2] = Content.Load<Model>(@"Models\Scenario\Fences\Fence4");
            MODfence[3] = Content.Load<Model>(@"Models\Scenario\Fences\Fence3");
            MODfence[4] = Content.Load<Model>(@"Models\Scenario\Fences\Fence2");
            MODfence[5] = Content.Load<Model>(@"Models\Scenario\Fences\Fence5");

            // These reload assets already loaded above; the ContentManager caches by asset name,
            // so slot 6 is the same Model object as slot 1, and slots 7 and 8 match slots 4 and 5.
            MODfence[6] = Content.Load<Model>(@"Models\Scenario\Fences\Fence1");
            MODfence[7] = Content.Load<Model>(@"Models\Scenario\Fences\Fence2");
            MODfence[8] = Content.Load<Model>(@"Models\Scenario\Fences\Fence5");

            MODstreet[1] = Content.Load<Model>(@"Models\Scenario\Streets\Street1");
            
            // Five car models in slots 1 to 5; slot 0 stays unassigned.
            MODcar[1] = Content.Load<Model>(@"Models\Objects\Cars\BlueCar-LowPoly");
            MODcar[2] = Content.Load<Model>(@"Models\Objects\Cars\RedCar-LowPoly");
            MODcar[3] = Content.Load<Model>(@"Models\Objects\Cars\SilverCar-LowPoly");
            MODcar[4] = Content.Load<Model>(@"Models\Objects\Cars\WhiteCar-LowPoly");
            MODcar[5] = Content.Load<Model>(@"Models\Objects\Cars\YellowCar-LowPoly");
            
            MODbench[1] = Content.Load<Model>(@"Models\Objects\Benches\Bench1");
            MODbench[2] = Content.Load<Model>(@"Models\Objects\Benches\Bench2");
            MODbench[3] = Content.Load<Model>(@"Models\Objects\Benches\Bench3");
            MODbench[4] = Content.Load<Model>(@"Models\Objects\Benches\Bench4");

            // Same asset names as slots 1 to 4, so the cached Model objects are returned and slots
            // 5 to 8 share instances with slots 1 to 4.
            MODbench[5] = Content.Load<Model>(@"Models\Objects\Benches\Bench1");
            MODbench[6] = Content.Load<Model>(@"Models\Objects\Benches\Bench2");
            MODbench[7] = Content.Load<Model>(@"Models\Objects\Benches\Bench3");
            MODbench[8] = Content.Load<Model>(@"Models\Objects\Benches\Bench4");

            TEXdust = Content.Load<Texture2D>(@"Textures\Particles\Dust");
            TEXblood = Content.Load<Texture2D>(@"Textures\Particles\Blood");
            TEXglow = Content.Load<Texture2D>(@"Textures\Particles\Glow");

            // HUD bars in three colours plus an empty bar.
            TEXbarBlue = Content.Load<Texture2D>(@"Textures\HUD\BlueBar");
            TEXbarRed = Content.Load<Texture2D>(@"Textures\HUD\RedBar");
            TEXbarGreen = Content.Load<Texture2D>(@"Textures\HUD\GreenBar");
            TEXbarEmpty = Content.Load<Texture2D>(@"Textures\HUD\EmptyBar");
                                            
            // Walk frames 1 to 5 go into the matching indices, so TEXwalk needs a length of at
            // least 6.
            for (int n = 1; n <= 5; n++) TEXwalk[n] = Content.Load<Texture2D>(@"Textures\Grandpa\Walk\" + n);
            // Thirteen oxygen frames in indices 1 to 13; the array needs a length of at least 14.
            for (int n = 1; n <= 13; n++) TEXgrandpaOxygen[n] = Content.Load<Texture2D>(@"Textures\Grandpa\Oxygen\Oxygen-" + n);

            TEXzombieDogBody = Content.Load<Texture2D>(@"Textures\Zombies\Dog\Body");
            TEXzombieDogHead = Content.Load<Texture2D>(@"Textures\Zombies\Dog\Head");
            TEXzombieDogTear[1] = Content.Load<Texture2D>(@"Textures\Zombies\Dog\Tear");
            TEXzombieDogTear[2] = Content.Load<Texture2D>(@"Textures\Zombies\Dog\Tear-2");
            TEXzombieDogTear[3] = Content.Load<Texture2D>(@"Textures\Zombies\Dog\Tear-3");
            // Biting frames Dog---1 to Dog---8 in indices 1 to 8.
            for (int n = 1; n <= 8; n++) TEXdogHead[n] = Content.Load<Texture2D>(@"Textures\Zombies\Dog\Biting\Dog---" + n);
            // Dog Walking
            for (int n = 1; n <= 9; n++)
            {
                // All four legs share the loop index, so frame n of each leg sits at the same
                // index and the legs can be stepped in step with each other; each array needs a
                // length of at least 10.
                TEXzombieDogFrontLeft[n] = Content.Load<Texture2D>(@"Textures\Zombies\Dog\FL\" + n);
                TEXzombieDogFrontRight[n] = Content.Load<Texture2D>(@"Textures\Zombies\Dog\FR\" + n);
                TEXzombieDogBackLeft[n] = Content.Load<Texture2D>(@"Textures\Zombies\Dog\BL\" + n);
                TEXzombieDogBackRight[n] = Content.Load<Texture2D>(@"Textures\Zombies\Dog\BR\" + n);
            }
            
            // Granny parts
            TEXgranParts[1] = Content.Load<Texture2D>(@"Textures\Zombies\Gran\Gran---body");
            // Gran parts go in a fixed order: 1 body, 2 head, 3 left arm, 4 left leg, 5 right arm,
            // 6 right leg.
            TEXgranParts[2] = Content.Load<Texture2D>(@"Textures\Zombies\Gran\Gran---head");
            TEXgranParts[3] = Content.Load<Texture2D>(@"Textures\Zombies\Gran\Gran---left-arm");
            TEXgranParts[4] = Content.Load<Texture2D>(@"Textures\Zombies\Gran\Gran---left-leg");
            TEXgranParts[5] = Content.Load<Texture2D>(@"Textures\Zombies\Gran\Gran---right-arm");
            TEXgranParts[6] = Content.Load<Texture2D>(@"Textures\Zombies\Gran\Gran---right-leg");
                        
            // The jogger's order differs from the gran's: 3 is the right arm and 4 the left arm,
            // and there are no leg parts.
            TEXjoggerParts[1] = Content.Load<Texture2D>(@"Textures\Zombies\Jogger\Jogger---body");
            TEXjoggerParts[2] = Content.Load<Texture2D>(@"Textures\Zombies\Jogger\Jogger---head");
            TEXjoggerParts[3] = Content.Load<Texture2D>(@"Textures\Zombies\Jogger\Jogger---right-arm");
            TEXjoggerParts[4] = Content.Load<Texture2D>(@"Textures\Zombies\Jogger\Jogger---left-arm");
            
            TEXzombieSkateboard = Content.Load<Texture2D>(@"Textures\Zombies\Skateboard\Skateboarder");
            TEXzombieSkateboardBottom = Content.Load<Texture2D>(@"Textures\Zombies\Skateboard\Skateboarder---legs");
            TEXzombieSkateboardTop = Content.Load<Texture2D>(@"Textures\Zombies\Skateboard\Skateboarder---body");
        
            // Twenty-seven gran frames in indices 1 to 27; the array needs a length of at least
            // 28.
            for (int n = 1; n <= 27; n++) TEXzombieGran[n] = Content.Load<Texture2D>(@"Textures\Zombies\Gran\Gran---" + n);
            for (int n = 1; n <= 8; n++) TEXzombieJogger[n] = Content.Load<Texture2D>(@"Textures\Zombies\Jogger\Jog---" + n);

            FXskateboard = Content.Load<SoundEffect>(@"Sound\Zombie\Skateboard");
            // Six pain sounds in indices 1 to 6.
            for (int n = 1; n <= 6; n++) FXpain[n] = Content.Load<SoundEffect>(@"Sound\Injury\Pain" + n);
            // The number is appended to "Explosion500" as text, so n = 3 loads "Explosion5003" and
            // n = 99 loads "Explosion50099". Indices 0 to 2 are never assigned here, and the array
            // needs a length of at least 100.
            for (int n = 3; n <= 99; n++) TEXexplode[n] = Content.Load<Texture2D>(@"Textures\Particles\Explosion\Explosion500" + n);

            // Slots 1 to 6, 8 and 9 are filled; slot 7 is skipped, so it keeps whatever it held
            // before, which is null for a freshly allocated array.
            TEXweaponHand1[1] = Content.Load<Texture2D>(@"Textures\Grandpa\Weapons\Pistol-Hands");
            TEXweaponHand1[2] = Content.Load<Texture2D>(@"Textures\Grandpa\Weapons\M4-Hands");
            TEXweaponHand1[3] = Content.Load<Texture2D>(@"Textures\Grandpa\Weapons\AK47-Hands");
            TEXweaponHand1[4] = Content.Load<Texture2D>(@"Textures\Grandpa\Weapons\M16-Hands");
            TEXweaponHand1[5] = Content.Load<Texture2D>(@"Textures\Grandpa\Weapons\Grenade-Launcher-Hands");
            TEXweaponHand1[6] = Content.Load<Texture2D>(@"Textures\Grandpa\Weapons\Rocket-Launcher-Hands");
            TEXweaponHand1[8] = Content.Load<Texture2D>(@"Textures\Grandpa\Weapons\Sniper-Hands");
            TEXweaponHand1[9] = Content.Load<Texture2D>(@"Textures\Grandpa\Weapons\FlameThrower-Hands");

            // Uses the same slot numbers as the weapon hands, skipping 7, with slot 10 added for
            // the first-aid kit.
            TEXpickup[1] = Content.Load<Texture2D>(@"Textures\Pickups\Pistol");
            TEXpickup[2] = Content.Load<Texture2D>(@"Textures\Pickups\M4");
            TEXpickup[3] = Content.Load<Texture2D>(@"Textures\Pickups\AK47");
            TEXpickup[4] = Content.Load<Texture2D>(@"Textures\Pickups\M16");
            TEXpickup[5] = Content.Load<Texture2D>(@"Textures\Pickups\Grenade-Launcher");
            TEXpickup[6] = Content.Load<Texture2D>(@"Textures\Pickups\Rocket-Launcher");
            TEXpickup[8] = Content.Load<Texture2D>(@"Textures\Pickups\Sniper");
            TEXpickup[9] = Content.Load<Texture2D>(@"Textures\Pickups\FlameThrower");
            TEXpickup[10] = Content.Load<Texture2D>(@"Textures\Pickups\First-Aid-Kit");

            // Twelve muzzle-flash frames in indices 1 to 12.
            for (int n = 1; n <= 12; n++) TEXmuzzleFlash[n] = Content.Load<Texture2D>(@"Textures\Particles\MuzzleFlash\MuzzleFlash" + n);

            TEXbulletPistol = Content.Load<Texture2D>(@"Textures\Bullets\Shockgun");
            // Slots 7 and 9 both load the Explosion asset, so through the content cache they hold
            // the same Texture2D object.
            TEXbullet[1] = Content.Load<Texture2D>(@"Textures\Bullets\Pistol-Bullet");
            TEXbullet[2] = Content.Load<Texture2D>(@"Textures\Bullets\M4-Bullet");
            TEXbullet[3] = Content.Load<Texture2D>(@"Textures\Bullets\AK47-Bullet");
            TEXbullet[4] = Content.Load<Texture2D>(@"Textures\Bullets\M16-Bullet");
            TEXbullet[5] = Content.Load<Texture2D>(@"Textures\Bullets\Grenade-Bullet");
            TEXbullet[6] = Content.Load<Texture2D>(@"Textures\Bullets\Rocket-Bullet");
            TEXbullet[7] = Content.Load<Texture2D>(@"Textures\Bullets\Explosion");
            TEXbullet[8] = Content.Load<Texture2D>(@"Textures\Bullets\Sniper-Bullet");
            TEXbullet[9] = Content.Load<Texture2D>(@"Textures\Bullets\Explosion");

            TEXwinPage = Content.Load<Texture2D>(@"Textures\WinPage");
            TEXwinText = Content.Load<Texture2D>(@"Textures\WinText");
            TEXlostPage = Content.Load<Texture2D>(@"Textures\LostPage");
            TEXlostText = Content.Load<Texture2D>(@"Textures\LostText");
            
            // Ten speech clips in indices 1 to 10.
            for (int n = 1; n <= 10; n++) FXgrandpaMutter[n] = Content.Load<SoundEffect>(@"Speech\Grandpa" + n);
            FXexplosion = Content.Load<SoundEffect>(@"Sound\Explosion");
            // Three AK47 fire variants in indices 1 to 3.
            FXak47[1] = Content.Load<SoundEffect>(@"Sound\Weapons\AK47\Fire1");
            FXak47[2] = Content.Load<SoundEffect>(@"Sound\Weapons\AK47\Fire2");
            FXak47[3] = Content.Load<SoundEffect>(@"Sound\Weapons\AK47\Fire3");

            FXak47reload = Content.Load<SoundEffect>(@"Sound\Weapons\AK47\Reload");
            FXak47empty = Content.Load<SoundEffect>(@"Sound\Weapons\AK47\Empty");

            FXm16[1] = Content.Load<SoundEffect>(@"Sound\Weapons\M1911\Fire1");
            FXm16[2] = Content.Load<SoundEffect>(@"Sound\Weapons\M1911\Fire2");

            FXrifle[1] = Content.Load<SoundEffect>(@"Sound\Weapons\Rifle\Fire1");
            FXrifle[2] = Content.Load<SoundEffect>(@"Sound\Weapons\Rifle\Fire2");

            FXflameThrower = Content.Load<SoundEffect>(@"Sound\Weapons\Flamethrower\Fire");

            FXgrenade[1] = Content.Load<SoundEffect>(@"Sound\Weapons\Grenade\Fire1");
            FXgrenade[2] = Content.Load<SoundEffect>(@"Sound\Weapons\Grenade\Fire2");

            FXpistol[1] = Content.Load<SoundEffect>(@"Sound\Weapons\Pistol\Fire1");
            FXpistol[2] = Content.Load<SoundEffect>(@"Sound\Weapons\Pistol\Fire2");

            FXpistolEmpty = Content.Load<SoundEffect>(@"Sound\Weapons\Pistol\Empty");

            // Four shotgun fire variants in indices 1 to 4.
            FXshotgun[1] = Content.Load<SoundEffect>(@"Sound\Weapons\Shotgun\Fire1");
            FXshotgun[2] = Content.Load<SoundEffect>(@"Sound\Weapons\Shotgun\Fire2");
            FXshotgun[3] = Content.Load<SoundEffect>(@"Sound\Weapons\Shotgun\Fire3");
            FXshotgun[4] = Content.Load<SoundEffect>(@"Sound\Weapons\Shotgun\Fire4");

            FXbreath = Content.Load<SoundEffect>(@"Sound\Breath");

            // Dog death and dog attack sounds each fill indices 1 to 3.
            FXdogDie[1] = Content.Load<SoundEffect>(@"Sound\Zombie\DogDie1");
            FXdogDie[2] = Content.Load<SoundEffect>(@"Sound\Zombie\DogDie2");
            FXdogDie[3] = Content.Load<SoundEffect>(@"Sound\Zombie\DogDie3");

            FXdogAttack[1] = Content.Load<SoundEffect>(@"Sound\Zombie\DogAttack1");
            FXdogAttack[2] = Content.Load<SoundEffect>(@"Sound\Zombie\DogAttack2");
            FXdogAttack[3] = Content.Load<SoundEffect>(@"Sound\Zombie\DogAttack3");

            FXrocketLaunch = Content.Load<SoundEffect>(@"Sound\Weapons\Rocket\MissileAway");
            FXswitchWeapon = Content.Load<SoundEffect>(@"Sound\Weapons\Switch");

            // Six ricochet sounds in indices 1 to 6.
            for (int n = 1; n <= 6; n++) FXricochet[n] = Content.Load<SoundEffect>(@"Sound\Weapons\Ricochet\bullet_ricochet" + n);


            // Five wheelchair frames and, below, five footstep sounds, each in indices 1 to 5.
            for (int n = 1; n <= 5; n++) TEXzombieWheelChair[n] = Content.Load<Texture2D>(@"Textures\Zombies\Wheelchair\Gramps-" + n);
            TEXsmoke = Content.Load<Texture2D>(@"Textures\Particles\Smoke");
            for (int n = 1; n <= 5; n++) FXfeet1[n] = Content.Load<SoundEffect>(@"Sound\Feet\ft_dir_pc" + n);

            // MediaPlayer.Volume runs from 0 to 1 and controls only Song playback, so 1 plays the
            // music at full level.
            MediaPlayer.Volume = 1f;


            for (int n = 1; n <= 5; n++)
            {
                FXzombieDie[n] = Content.Load<SoundEffect>(@"Sound\Zombie\Die" + n);
                // Loads the same Die assets as the line above, so through the content cache each
                // FXzombieStartle[n] is the same SoundEffect object as FXzombieDie[n].
                FXzombieStartle[n] = Content.Load<SoundEffect>(@"Sound\Zombie\Die" + n);
            }
            
            // MasterVolume scales every SoundEffect separately from MediaPlayer.Volume, so sound
            // effects play at 60 percent while songs stay at full level.
            SoundEffect.MasterVolume = 0.6f;
            
            // Started last, so the intro begins only after every asset above has loaded; with
            // IsLooped false the video stops at its end instead of restarting.
            videoPlayer.Play(introVideo);
            videoPlayer.IsLooped = false;
        }
        #endregion
    }
}
