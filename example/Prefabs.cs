// The project's prefabs, as their files would hold them: planes, weapons, effects, pickups and
// islands. Those that scripts load by name are registered under Resources.
using UnityEngine;

namespace Example
{
    public static partial class Game
    {
        /// <summary>
        /// Layer index for munitions. BuildPrefabs names it "Munitions" and ignores collisions of
        /// the layer with itself, and Weapons moves the Rocket and Bomblet prefabs onto it, so
        /// those two kinds are the members of that pair.
        /// </summary>
        public const int MunitionLayer = 9;

        /// <summary>
        /// Fifteen icon base names. BuildPrefabs adds art for each one twice, once as given and
        /// once with a "Grey" suffix, so "Speed1" yields "Speed1" and "Speed1Grey". The spellings
        /// are used as they stand.
        /// </summary>
        public static readonly string[] Icons =
        {
            "Speed1", "Speed2", "Speed3", "Manuvuer1", "Manuvuer2", "Manuvuer3", "NilGun", "NilBomb",
            "GunMachine", "GunBurst", "GunRocket", "BombPlain", "BombCluster", "BombTorpedo", "BombNuke"
        };

        /// <summary>
        /// Order matters here: Weapons, Planes and Islands call Prefab with the names of effects
        /// added first ("Spark", "Splash", "Explosion", "BigExplosion", "Debris"), so those prefabs
        /// must already be there when the later builders run.
        /// </summary>
        static void BuildPrefabs()
        {
            foreach (string icon in Icons)
            {
                Art(icon);
                Art(icon + "Grey");
            }
            Art("MusicOn");
            Art("MusicOff");
            Art("Selected");
            Host.SetLayer(MunitionLayer, "Munitions");
            // Both arguments are the same layer, so only contacts between two munitions are
            // affected; munitions still meet every other layer.
            Host.IgnoreLayerCollision(MunitionLayer, MunitionLayer);

            foreach (string effect in new[] { "Explosion", "Splash", "Spark", "BigExplosion", "MenuExplosion" })
            {
                // The foreach variable is a fresh one on each pass, so each lambda captures its
                // own effect name even if AddPrefab runs it later.
                AddPrefab(effect, g =>
                {
                    // Spark gets 0.3 as the second Particles argument; every other effect gets
                    // 1.0.
                    Particles(g, effect == "Spark" ? 0.3f : 1.0f);
                    g.Add<ParticleDestroyer>();
                    // Only BigExplosion goes on past this point. It alone gets the two-clip sound
                    // randomiser ("Boom1", "Boom2") and a camera shake of 0.5 s at scale 0.4.
                    if (effect != "BigExplosion") return;
                    g.Add<Helper_AudioRandomiser>().Set("m_ClipsToRandomize", new[] { new AudioClip { name = "Boom1" }, new AudioClip { name = "Boom2" } });
                    Activator_CameraShake shake = g.Add<Activator_CameraShake>();
                    shake.m_Timer = 0.5f;
                    shake.m_ShakeScale = 0.4f;
                });
            }
            // Debris is added after the effects but before the islands, whose main targets list it
            // as a second death particle. It starts at 4 units/s upward with its centre of mass
            // 0.1 below the origin, gets an explosion force of 3 along (1, 1, 0) after 0.2 s, and
            // is destroyed at 2 s.
            AddPrefab("Debris", g =>
            {
                Mesh(g.Child("Chunk"), new Vector3(0.3f, 0.3f, 0.3f));
                Body(g, true);
                g.Add<CenterOfMassAdjust>().m_CenterOfMass = new Vector3(0, -0.1f, 0);
                g.Add<InitialVelocity>().m_Velocity = new Vector3(0, 4, 0);
                g.Add<Helper_ExplosionForce>().Set("m_Delay", 0.2f).Set("m_Force", 3.0f).Set("m_Direction", new Vector3(1, 1, 0));
                g.Add<DelayedDestroyer>().Set("m_Delay", 2.0f);
            });

            Weapons();
            Planes();
            Islands();
        }

        static void Planes()
        {
            // All three planes share one build. Only the engine value differs: -16 for the Stuka
            // and -20 for the Spitfire and the A10_Warthog.
            foreach (string plane in new[] { "Spitfire", "Stuka", "A10_Warthog" })
            {
                // The third argument puts each plane under "Planes/" plus its name, for example
                // "Planes/Stuka", so it can be loaded by that path.
                AddPrefab(plane, root =>
                {
                    root.tag = "Player";
                    // A 180° turn about Y is applied to the root itself, so the locators below are
                    // placed relative to the turned plane.
                    root.transform.rotation = Quaternion.Euler(0, 180, 0);
                    Body(root, false);
                    Box<BoxCollider>(root, new Vector3(2, 0.5f, 1));
                    root.Add<AudioSource>();
                    Mesh(root.Child("Body"), new Vector3(2, 0.5f, 1));
                    // The smoke child is kept so it can be reused as the damage particle below.
                    ParticleSystem smoke = Particles(root.Child("Smoke", new Vector3(0.5f, 0.3f, 0)), 2);
                    PlayerController controller = root.Add<PlayerController>();
                    controller.m_EngineMaxRPMSpeed = plane == "Stuka" ? -16 : -20;
                    controller.m_EnvironmentParticles = new System.Collections.Generic.List<PlayerController.cParticle>
                    {
                        new PlayerController.cParticle { m_Particle = Prefab("Splash"), m_Tag = "Water" }
                    };
                    // The smoke is a damage particle with an activation health of 30, out of a
                    // starting health of 100. The plane's death particle is BigExplosion, and
                    // water hits use the Splash prefab, matched by the "Water" tag that KiddyPool
                    // carries.
                    controller.Set("m_StartingHealth", 100.0f).Set("m_ObjectiveType", eObjectiveType.Player)
                        .Set("m_DeathParticles", new[] { Prefab("BigExplosion") })
                        .Set("m_DamageParticles", new[] { new Entity.cDamageParticle { m_Particle = smoke, m_ActivateAtHealth = 30 } });
                    // The gun locator sits 0.8 along -X and is turned -90° about Y; the other
                    // locators keep the root's orientation.
                    root.Child("GunLocator", new Vector3(-0.8f, 0, 0)).Add<GunLocator>().transform.localRotation = Quaternion.Euler(0, -90, 0);
                    root.Child("BombDoorLocator", new Vector3(0, -1.0f, 0)).Add<BombDoorLocator>();
                    root.Child("SpecialLocator", new Vector3(0.3f, -0.6f, 0)).Add<SpecialLocator>();
                    root.Child("Wheels", new Vector3(0, -0.4f, 0)).Add<PlaneWheel>();
                }, "Planes/" + plane);
            }
        }

        /// <summary>
        /// Builds a projectile prefab. With a_Tracer it gets particles and a ParticleDestroyer.
        /// Without it, a DelayedDestroyer removes the shot after 1.5 s and leaves a Spark where it
        /// stood. Weapons uses both branches: "Bullet" is 10 damage with no tracer, and
        /// "TurretBullet" is 2 damage with a tracer.
        /// </summary>
        static GameObject Shot(string a_Name, float a_Damage, bool a_Tracer)
        {
            return AddPrefab(a_Name, g =>
            {
                Body(g, false);
                Box<SphereCollider>(g, new Vector3(0.1f, 0, 0));
                g.Add<MeshRenderer>();
                g.Add<TrailRenderer>();
                g.Add<Light>();
                // Each shot starts at 40 with the Velocity inherit mode. On a hit it shows Spark;
                // on a "Water" tag it shows Splash.
                g.Add<Projectile>().Set("m_Velocity", 40.0f).Set("m_InstantDamage", a_Damage).Set("m_CollisionParticle", Prefab("Spark"))
                    .Set("m_InheritMode", Projectile.eInheritMode.Velocity)
                    .m_EnvironmentParticles = new System.Collections.Generic.List<Projectile.cParticle> { new Projectile.cParticle { m_Particle = Prefab("Splash"), m_Tag = "Water" } };
                if (a_Tracer)
                {
                    Particles(g, 1.5f);
                    g.Add<ParticleDestroyer>();
                }
                else g.Add<DelayedDestroyer>().Set("m_Delay", 1.5f).Set("m_FinishParticle", Prefab("Spark"));
            });
        }

        /// <summary>
        /// Adds a GunBarrel on a child offset by a_Y on Y. It fires along -Z with a spawn offset of
        /// 1.5 and a 0.2 recoil, and ejects casings upward with force 3 from 0.2 above. The
        /// GameObject is returned, so callers fetch the GunBarrel back with GetComponent.
        /// </summary>
        static GameObject Barrel(GameObject a_Gun, string a_Name, float a_Y)
        {
            GunBarrel barrel = a_Gun.Child(a_Name, new Vector3(0, a_Y, 0)).Add<GunBarrel>();
            barrel.m_RecoilDistance = 0.2f;
            barrel.m_Direction = new Vector3(0, 0, -1);
            barrel.m_ProjectileSpawnOffset = new Vector3(0, 0, 1.5f);
            barrel.m_CasingOffset = new Vector3(0, 0.2f, 0);
            barrel.m_CasingDirection = Vector3.up;
            barrel.m_CasingForce = 3;
            return barrel.gameObject;
        }

        static void Weapons()
        {
            GameObject bullet = Shot("Bullet", 10, false);
            GameObject tracer = Shot("TurretBullet", 2, true);
            // Casing must exist before BurstCannon, which names it with Prefab("Casing"). A casing
            // lives 1 s and flashes from 0.5 s. DelayedDestroyer toggles every renderer each frame
            // once its timer passes m_FlashTime.
            AddPrefab("Casing", g =>
            {
                Body(g, true);
                g.Add<MeshRenderer>();
                g.Add<DelayedDestroyer>().Set("m_Delay", 1.0f).Set("m_ShouldFlash", true).Set("m_FlashTime", 0.5f);
            });
            GameObject rocket = AddPrefab("Rocket", g =>
            {
                // The layer is set inside the build. Bomblet, by contrast, is moved onto the layer
                // afterwards on the returned object.
                g.layer = MunitionLayer;
                Body(g, false);
                Box<BoxCollider>(g, new Vector3(0.2f, 0.2f, 0.6f));
                Box<SphereCollider>(g, new Vector3(10, 0, 0), true);
                g.Add<MeshRenderer>();
                // The rocket leaves at 8, with velocity used as a motor at 1500 and turning at
                // 500. It only accepts "Enemy" tags, deals 20 instant damage plus an explosion of
                // radius 5, and shows Explosion both on collision and on timeout. The
                // DelayedDestroyer below ends it at 4 s with no finish particle.
                g.Add<Projectile>().Set("m_Velocity", 8.0f).Set("m_UseVelocityAsMotor", true).Set("m_MotorVelocity", 1500.0f)
                    .Set("m_AcceptedTags", new[] { "Enemy" }).Set("m_RotationSpeed", 500.0f).Set("m_InstantDamage", 20.0f)
                    .Set("m_UseExplosion", true).Set("m_ExplosionRadius", 5.0f).Set("m_CollisionParticle", Prefab("Explosion"))
                    .Set("m_TimeOutParticle", Prefab("Explosion"));
                g.Add<DelayedDestroyer>().Set("m_Delay", 4.0f);
            });
            // One "Shot" clip and one "Reload" clip are shared by all the guns below.
            AudioClip shot = new AudioClip { name = "Shot" }, reload = new AudioClip { name = "Reload" };

            AddPrefab("MachineGun", g =>
            {
                Mesh(g.Child("Model"), new Vector3(0.1f, 0.1f, 0.8f));
                // Fires every 0.1 s. The clip holds 20 and 60 rounds are held in reserve, which is
                // three clips; reloading takes 1.5 s. Shots spread by a variance of 2.
                g.Add<Gun>().Set("m_FireRate", 0.1f).Set("m_ReloadDelay", 1.5f).Set("m_CurrentAmmo", 60).Set("m_ClipSize", 20).Set("m_ClipAmmo", 20)
                    .Set("m_Projectile", bullet).Set("m_ProjectileSpawnOffset", new Vector3(0, 0, 1.5f)).Set("m_ProjectileVariance", 2.0f)
                    .Set("m_ShotSound", new[] { shot }).Set("m_ReloadingSound", new[] { reload });
            }, "Guns/MachineGun");
            AddPrefab("BurstCannon", g =>
            {
                // Three projectiles per burst, 0.08 s apart. RoundRobin is given the two barrels
                // at +0.15 and -0.15 on Y. The clip holds 12 with 48 in reserve, which is four
                // refills, and each shot ejects a Casing.
                g.Add<Gun>().Set("m_UseBurstFire", true).Set("m_ProjectilesPerBurst", 3).Set("m_FireRate", 0.08f).Set("m_ClipSize", 12)
                    .Set("m_ClipAmmo", 12).Set("m_CurrentAmmo", 48).Set("m_ReloadDelay", 2.0f).Set("m_BarrelMode", "RoundRobin")
                    .Set("m_Barrels", new[] { Barrel(g, "BarrelTop", 0.15f).GetComponent<GunBarrel>(), Barrel(g, "BarrelBottom", -0.15f).GetComponent<GunBarrel>() })
                    .Set("m_Projectile", bullet).Set("m_Casing", Prefab("Casing")).Set("m_RecoilSound", new[] { shot });
            }, "Guns/BurstCannon");
            AddPrefab("RocketPod", g =>
            {
                // Fires by itself once a second, ignores both ammo and reload, and has no spread.
                // Its projectile is the Rocket, shot from pods at +0.2 and -0.2 on Y.
                g.Add<Gun>().Set("m_AutoFire", true).Set("m_IgnoreAmmo", true).Set("m_IgnoreReload", true).Set("m_FireRate", 1.0f)
                    .Set("m_BarrelMode", "Synchronous").Set("m_ProjectileVariance", 0.0f)
                    .Set("m_Barrels", new[] { Barrel(g, "PodLeft", 0.2f).GetComponent<GunBarrel>(), Barrel(g, "PodRight", -0.2f).GetComponent<GunBarrel>() })
                    .Set("m_Projectile", rocket);
            }, "Guns/RocketPod");
            // TurretGun is not loaded by path. Islands instantiates it from Prefab("TurretGun")
            // onto each turret, so it must be added before Islands runs.
            AddPrefab("TurretGun", g =>
            {
                g.Add<Gun>().Set("m_FireRate", 0.6f).Set("m_IgnoreAmmo", true).Set("m_ClipSize", 5).Set("m_ClipAmmo", 5).Set("m_ReloadDelay", 1.0f)
                    .Set("m_Projectile", tracer).Set("m_ProjectileSpawnOffset", new Vector3(0, 0, 1.0f));
            });

            GameObject nukeBlast = AddPrefab("NukeBlast", g =>
            {
                // The blast's own destroyer fires at 3.5 s, half a second after the 3 s expansion
                // to radius 30 has finished.
                g.Add<NuclearDamageController>().Set("m_Duration", 3.0f).Set("m_EndRadius", 30.0f).Set("m_ExpansionMat", Resources.Load<Material>("Flash"));
                g.Add<DelayedDestroyer>().Set("m_Delay", 3.5f);
            });
            // Each bomb is given a radius, a damage and what it spawns on explosion. For example,
            // Bomblet is radius 3 with 25 damage and shows Explosion.
            GameObject bomblet = BombPrefab<Bomb>("Bomblet", 3, 25, Prefab("Explosion"));
            bomblet.layer = MunitionLayer;
            GameObject bomb = BombPrefab<Bomb>("Bomb", 6, 60, Prefab("BigExplosion"));
            GameObject cluster = BombPrefab<ClusterBomb>("ClusterBomb", 4, 40, Prefab("BigExplosion"));
            // The cluster releases Bomblet prefabs once it is 8 from the ground, with a count
            // between 4 and 7.
            cluster.GetComponent<ClusterBomb>().Set("m_Clusterlet", bomblet).Set("m_Mode", ClusterBomb.eDetectionMode.DistanceFromGround)
                .Set("m_Distance", 8.0f).Set("m_MinimumCount", 4.0f).Set("m_MaximumCount", 7.0f);
            GameObject torpedo = BombPrefab<Torpedo>("Torpedo", 5, 80, Prefab("BigExplosion"));
            // Unlike the others, the nuke's explosion is the NukeBlast prefab rather than an
            // effect.
            GameObject nuke = BombPrefab<Bomb>("NukeBomb", 8, 50, nukeBlast);

            // The four doors take bombs per drop and a reload time: three bombs with a 2 s reload,
            // down to one nuke with an 8 s reload.
            BombDoor("BombDoor", bomb, 3, 2.0f);
            BombDoor("ClusterDoor", cluster, 1, 3.0f);
            BombDoor("TorpedoDoor", torpedo, 1, 2.5f);
            BombDoor("NukeDoor", nuke, 1, 8.0f);
        }

        /// <summary>
        /// The constraint T : Bomb lets ClusterBomb and Torpedo be built the same way and take
        /// Bomb's fields. Every bomb gets a layer mask of -1, meaning every layer, and a force of
        /// 300; a splash entry is added for "Water".
        /// </summary>
        static GameObject BombPrefab<T>(string a_Name, float a_Radius, float a_Damage, GameObject a_Explosion) where T : Bomb
        {
            return AddPrefab(a_Name, g =>
            {
                Body(g, true);
                Box<SphereCollider>(g, new Vector3(0.2f, 0, 0));
                g.Add<MeshRenderer>();
                g.Add<AudioSource>();
                T bomb = g.Add<T>();
                bomb.m_LayerMask = -1;
                bomb.m_Radius = a_Radius;
                bomb.m_Damage = a_Damage;
                bomb.m_Force = 300;
                bomb.m_Explosion = a_Explosion;
                bomb.m_EnvironmentParticles.Add(new Bomb.cParticle { m_Particle = Prefab("Splash"), m_Tag = "Water" });
            });
        }

        /// <summary>
        /// All doors use a 0.4 s drop delay and are registered under "Bombs/" plus the door name.
        /// Inside this method the name BombDoor in a type position is the component type, not this
        /// method.
        /// </summary>
        static void BombDoor(string a_Name, GameObject a_Bomb, int a_PerDrop, float a_Reload)
        {
            AddPrefab(a_Name, g =>
            {
                BombDoor door = g.Add<BombDoor>();
                door.m_Bomb = a_Bomb;
                door.m_BombsPerDrop = a_PerDrop;
                door.m_BombDropDelay = 0.4f;
                door.m_BombReloadDelay = a_Reload;
            }, "Bombs/" + a_Name);
        }

        /// <summary>
        /// Builds a child tagged "Enemy" with an Entity carrying points, objective type and
        /// starting health. Its death particle is Explosion; callers may replace that list, as
        /// Islands does for the main targets.
        /// </summary>
        static GameObject Target(GameObject a_Parent, string a_Name, Vector3 a_Position, Vector3 a_Size, eObjectiveType a_Type, float a_Points, float a_Health)
        {
            GameObject target = a_Parent.Child(a_Name, a_Position);
            target.tag = "Enemy";
            Mesh(target, a_Size);
            Box<BoxCollider>(target, Vector3.one);
            target.Add<Entity>().Set("m_Points", a_Points).Set("m_ObjectiveType", a_Type).Set("m_StartingHealth", a_Health)
                .Set("m_DeathParticles", new[] { Prefab("Explosion") });
            return target;
        }

        // A gate that the plane flies through: the lights switch, then the barrels go up.
        static void Atoll(GameObject a_Root)
        {
            // Lights and Lamp are what the gate's toggle switches.
            GameObject lights = a_Root.Child("Lights", new Vector3(-12, 1, 2));
            Mesh(lights.Child("Lamp"), new Vector3(0.2f, 0.2f, 0.2f));
            GameObject barrels = a_Root.Child("Barrels", new Vector3(-11, 0.5f, 0));
            Mesh(barrels, Vector3.one);
            GameObject gate = a_Root.Child("Gate", new Vector3(-12, 10, 0));
            Box<BoxCollider>(gate, new Vector3(1, 6, 6), true);
            Activatable_Toggle toggle = gate.Add<Activatable_Toggle>().Set("m_Targets", new[] { lights });
            // The fuse sits at the same spot as Barrels, (-11, 0.5, 0), so its explosion of radius
            // 4 goes off where the barrels are removed.
            GameObject fuse = a_Root.Child("Fuse", new Vector3(-11, 0.5f, 0));
            Activatable_Destroyer destroyer = fuse.Add<Activatable_Destroyer>().Set("m_Targets", new[] { barrels });
            Activatable_Explosive explosive = fuse.Add<Activatable_Explosive>().Set("m_ExplosionParticle", Prefab("Explosion"))
                .Set("m_LayerMask", (LayerMask)(-1)).Set("m_Delay", 0.0f).Set("m_Length", 0.3f).Set("m_Radius", 4.0f);
            // The destroyer and the explosive are created first because the delay's target array
            // refers to them. One second after it is activated, the barrels are destroyed and the
            // explosion fires.
            Activatable_Delay delay = fuse.Add<Activatable_Delay>().Set("m_Delay", 1.0f).Set("m_Targets", new Activatable[] { destroyer, explosive });
            // The trigger reacts once, to "Player", and starts the toggle and the delay together.
            // Nothing else in the gate activates the destroyer or the explosive.
            gate.Add<Activator_Trigger>().Set("m_DoOnce", true).Set("m_Tags", new[] { "Player" }).Set("m_Activatables", new Activatable[] { toggle, delay });
            Mesh(a_Root.Child("Lighthouse", new Vector3(13, 1, 2)), new Vector3(0.5f, 2, 0.5f));
            a_Root.Child("Beacon", new Vector3(13, 2.2f, 2)).Add<Rotate>();
        }

        // A turning radar dish, and a hangar whose doors a tripwire on the Default layer opens.
        static void Fortress(GameObject a_Root, GameObject a_Radar)
        {
            // The dish is parented to the radar target passed in, not to the island root, and
            // turns at 90 per second.
            GameObject dish = a_Radar.Child("Dish", new Vector3(0, 1, 0));
            dish.Add<Helper_Rotator>().Set("m_RotationSpeed", 90.0f);
            GameObject hangar = a_Root.Child("Hangar", new Vector3(14, 1, 2));
            Animator animator = hangar.Add<Animator>();
            GameObject tripwire = a_Root.Child("Tripwire", new Vector3(10, 10, 0));
            Box<BoxCollider>(tripwire, new Vector3(1, 8, 6), true);
            // The hangar's Animator gets the "Open" and "Close" triggers and the same "Alarm" bool
            // for both activation and deactivation.
            tripwire.Add<Activatable_Animation>().Set("m_AnimTarget", animator).Set("m_UseTrigger", true).Set("m_ActivateTriggerName", "Open")
                .Set("m_DeactivateTriggerName", "Close").Set("m_UseBool", true).Set("m_ActivateBoolName", "Alarm").Set("m_DeactivateBoolName", "Alarm");
            // A LayerMask of 1 has only bit 0 set, which is layer 0.
            tripwire.Add<Activator_Trigger>().Set("m_UseLayerMask", true).Set("m_LayerMask", (LayerMask)1);
        }

        static void Islands()
        {
            GameObject crate = AddPrefab("Crate", g =>
            {
                // The crate is a Secondary target worth 10 points with 10 health.
                GameObject box = Target(g, "Box", Vector3.zero, Vector3.one, eObjectiveType.Secondary, 10, 10);
                box.GetComponent<Entity>().Set("m_UseDamageSquidge", true);
            });
            GameObject palm = AddPrefab("Palm", g => Mesh(g.Child("Trunk", new Vector3(0, 1.5f, 0)), new Vector3(0.3f, 3, 0.3f)));
            AddPrefab("HealthPickup", g =>
            {
                Body(g, false);
                Box<SphereCollider>(g, new Vector3(0.75f, 0, 0), true);
                Pickup pickup = g.Add<Pickup>();
                pickup.m_PickupType = ePickupType.Health;
                // The pickup is worth 25. It moves from 0.1, growing by 0.02, up to 0.3, and only
                // "Player" is accepted.
                pickup.m_Value = 25;
                pickup.m_StartVelocity = 0.1f;
                pickup.m_Acceleration = 0.02f;
                pickup.m_MaxVelocity = 0.3f;
                pickup.Set("m_AcceptedTags", new[] { "Player" });
            });

            AddPrefab("KiddyPool", g =>
            {
                // The "Water" tag is the one the Splash entries on planes, shots and bombs match.
                g.tag = "Water";
                Mesh(g.Child("Water"), new Vector3(3, 0.3f, 3));
                Box<BoxCollider>(g, new Vector3(3, 0.3f, 3));
            });
            foreach (string miniature in new[] { "AtollMiniature", "ArchipelagoMiniature" })
            {
                AddPrefab(miniature, g =>
                {
                    Body(g, false);
                    Box<BoxCollider>(g, new Vector3(1, 0.3f, 1));
                    Mesh(g.Child("Model"), new Vector3(1, 0.3f, 1));
                });
            }

            // fortress and width are declared inside the loop, so each island's lambda captures
            // its own pair: 30 for Atoll and 40 for Fortress.
            foreach (string name in new[] { "Atoll", "Fortress" })
            {
                bool fortress = name == "Fortress";
                float width = fortress ? 40 : 30;
                GameObject island = AddPrefab(name, root =>
                {
                    root.Add<Island>().m_UpdateWidth = true;
                    GameObject ground = root.Child("Ground", new Vector3(0, -1, 0));
                    ground.layer = GroundLayer;
                    Mesh(ground, new Vector3(width, 2, 6));
                    Box<BoxCollider>(ground, Vector3.one);

                    // Fortress gets "Radar" with 200 points and 60 health; Atoll gets "Bunker"
                    // with 150 points and 40 health. The object is passed on to Fortress so the
                    // dish can hang from it.
                    GameObject main = Target(root, fortress ? "Radar" : "Bunker", new Vector3(-6, 0.75f, 0), new Vector3(2, 1.5f, 2), eObjectiveType.Main, fortress ? 200 : 150, fortress ? 60 : 40);
                    ParticleSystem fire = Particles(main.Child("Fire", new Vector3(0, 1, 0)), 2);
                    // This replaces the Explosion-only list that Target set. The death particles
                    // are Explosion and Debris, raised by 1, and fire is activated at a health of
                    // 20.
                    main.GetComponent<Entity>().Set("m_DeathParticleOffset", new Vector3(0, 1, 0))
                        .Set("m_DeathParticles", new[] { Prefab("Explosion"), Prefab("Debris") })
                        .Set("m_DamageParticles", new[] { new Entity.cDamageParticle { m_Particle = fire, m_ActivateAtHealth = 20 } });
                    if (fortress) Fortress(root, main);
                    else Atoll(root);

                    GameObject turret = Target(root, "Turret", new Vector3(6, 0.5f, 0), Vector3.one, eObjectiveType.Secondary, 50, 30);
                    // The trigger sphere's 25 matches the turret's m_Range.
                    Box<SphereCollider>(turret, new Vector3(25, 0, 0), true);
                    turret.Add<Turret>().Set("m_AcceptedTags", new[] { "Player" }).m_Range = 25;
                    // Instantiate returns an Object, hence the cast. The name is set to
                    // "TurretGun" directly, and SetParent with false keeps the local values, so
                    // the gun sits 0.6 above the turret.
                    GameObject gun = (GameObject)UnityEngine.Object.Instantiate(Prefab("TurretGun"));
                    gun.name = "TurretGun";
                    gun.transform.SetParent(turret.transform, false);
                    gun.transform.localPosition = new Vector3(0, 0.6f, 0);

                    // The chances are 2 for palm, 1 for crate and 1 for an entry with no item.
                    root.Child("Props", new Vector3(0, 0.5f, 2)).Add<IslandItemRandomizer>().m_Items = new System.Collections.Generic.List<IslandItemRandomizer.cItem>
                    {
                        new IslandItemRandomizer.cItem { m_Item = palm, m_Chance = 2 },
                        new IslandItemRandomizer.cItem { m_Item = crate, m_Chance = 1 },
                        new IslandItemRandomizer.cItem { m_Item = null, m_Chance = 1 }
                    };
                    // The same instantiate-and-parent steps as the turret gun, placing the pickup
                    // at (12, 9, 0) on the island.
                    GameObject health = (GameObject)UnityEngine.Object.Instantiate(Prefab("HealthPickup"));
                    health.name = "Health";
                    health.transform.SetParent(root.transform, false);
                    health.transform.localPosition = new Vector3(12, 9, 0);

                    GameObject flak = root.Child("Flak", new Vector3(0, 10, 0));
                    Box<BoxCollider>(flak, new Vector3(4, 4, 4));
                    flak.Add<EntityDamageBox>().Set("m_AcceptedTags", new[] { "Player" });
                    // The whirlpool is set half the island width plus 3 out: 30 / 2 + 3 = 18 for
                    // Atoll and 23 for Fortress.
                    GameObject whirlpool = root.Child("Whirlpool", new Vector3(width / 2 + 3, -0.8f, 0));
                    Box<BoxCollider>(whirlpool, new Vector3(4, 1, 6), true);
                    whirlpool.Add<EntityKillBox>().Set("m_AcceptedTags", new[] { "Player" });
                });
                Host.EditorPass(island);
            }
        }
    }
}
