/*
 * Builds small scenes from plain objects and the game's combat components, runs the engine for
 * fixed spans of simulated time, then checks health, targets, ammo and which objects remain.
 * Engine.Fresh clears the world before each scene and fields are set by name through Set. Timings
 * rest on default gravity and on the positions and velocities set here, so changing either moves
 * the moment things touch.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The physics that combat runs through, driven by the scripts themselves.
    public class PhysicsTests
    {
        /// <summary>
        /// A named box collider centred on a_Position; without a Rigidbody it never moves.
        /// </summary>
        static GameObject Box(string a_Name, Vector3 a_Position, Vector3 a_Size)
        {
            GameObject go = new GameObject(a_Name);
            go.transform.position = a_Position;
            go.Add<BoxCollider>().size = a_Size;
            return go;
        }

        /// <summary>
        /// Every target starts at 200 health, so damage is read as 200 minus Health.
        /// </summary>
        static Entity Target(Vector3 a_Position)
        {
            return Box("Hut", a_Position, Vector3.one).Add<Entity>().Set("m_StartingHealth", 200.0f).Set("m_UseDamageSquidge", false);
        }

        [Fact]
        public void ABombFallsGoesOffAndDamagesByTheFalloff()
        {
            Engine.Fresh();
            Entity near = null, far = null, outside = null;
            Engine.Scene(() =>
            {
                Box("Ground", Vector3.zero, new Vector3(20, 1, 1));
                near = Target(new Vector3(0, 1, 0));
                far = Target(new Vector3(3, 1, 0));
                outside = Target(new Vector3(6, 1, 0));
                GameObject bomb = new GameObject("Bomb");
                // From height 6 the bomb has fallen only about 1.2 m after 0.5 s, so nothing is
                // hit yet; it lands and goes off within the next second.
                bomb.transform.position = new Vector3(0, 6, 0);
                bomb.Add<Rigidbody>();
                bomb.Add<SphereCollider>().radius = 0.2f;
                bomb.Add<Bomb>().Set("m_LayerMask", (LayerMask)(-1)).Set("m_Radius", 4.0f);
            });

            Engine.Run(0.5f);
            Assert.Equal(200, near.Health);
            Engine.Run(1.0f);

            Assert.Null(Object.FindObjectOfType<Bomb>());
            // Damage falls off with distance inside the radius of 4: the target under the bomb
            // loses 80 to 99, the one 3 units away 5 to 25, the one 6 units away nothing.
            Assert.InRange(200 - near.Health, 80, 99);
            Assert.InRange(200 - far.Health, 5, 25);
            Assert.Equal(200, outside.Health);

            // A blast of no length that stays in the scene pushes once, not every frame.
            Engine.Fresh();
            Rigidbody crate = null;
            Engine.Scene(() =>
            {
                new GameObject("Blast").Add<Helper_Explosion>().Set("m_Delay", 0.0f).Set("m_DestroySelf", false).Set("m_Force", 10.0f).Set("m_LayerMask", (LayerMask)(-1));
                crate = Box("Crate", new Vector3(2, 0, 0), Vector3.one).Add<Rigidbody>();
                crate.useGravity = false;
            });
            Engine.Run(0.5f);
            // One push of force 10 leaves the crate at speed 0.1 over the whole 0.5 s instead of
            // growing.
            Assert.Equal(0.1f, crate.velocity.magnitude, 3);
        }

        [Fact]
        public void ATurretTakesATargetInItsTriggerAndDropsItWhenItLeaves()
        {
            Engine.Fresh();
            Turret turret = null;
            Entity plane = null, wingman = null;
            Engine.Scene(() =>
            {
                GameObject tower = new GameObject("Turret");
                SphereCollider range = tower.Add<SphereCollider>();
                range.isTrigger = true;
                range.radius = 5;
                turret = tower.Add<Turret>().Set("m_AcceptedTags", new[] { "Player" });
                // At 10 units a second the plane's box meets the radius 5 trigger at about 0.45 s
                // and the wingman, 2 units behind, at about 0.65 s; the bird lacks the Player tag
                // and is never taken.
                plane = Target(new Vector3(-10, 0, 0));
                wingman = Target(new Vector3(-12, 0, 0));
                foreach (Entity flier in new[] { plane, wingman })
                {
                    flier.tag = "Player";
                    Rigidbody body = flier.gameObject.Add<Rigidbody>();
                    body.useGravity = false;
                    body.velocity = new Vector3(10, 0, 0);
                }
                Entity bird = Target(new Vector3(0, 0, 0));
                bird.gameObject.Add<Rigidbody>().useGravity = false;
            });

            Engine.Run(0.3f);
            Assert.Null(turret.Get("m_Target"));
            Engine.Run(0.6f);
            Assert.Same(plane, turret.Get("m_Target"));
            // Destroyed inside the trigger, the plane sends no exit; the turret takes the next target.
            plane.Kill();
            Engine.Run(0.1f);
            Assert.Same(wingman, turret.Get("m_Target"));
            // By 2.2 s the wingman's centre is at x 10, past the far edge it leaves at about 1.75
            // s, so its exit clears the target.
            Engine.Run(1.2f);
            Assert.Null(turret.Get("m_Target"));
        }

        [Fact]
        public void APickupHealsTheEntityThatFliesIntoItAndIsGone()
        {
            Engine.Fresh();
            Entity plane = null;
            Pickup pickup = null;
            Engine.Scene(() =>
            {
                GameObject health = new GameObject("Health");
                health.Add<SphereCollider>().isTrigger = true;
                pickup = health.Add<Pickup>();
                pickup.m_PickupType = ePickupType.Health;
                pickup.m_Value = 30;
                pickup.m_StartVelocity = 0;
                pickup.m_Acceleration = 0;
                plane = Target(new Vector3(-3, 0, 0));
                Rigidbody body = plane.gameObject.Add<Rigidbody>();
                body.useGravity = false;
                body.velocity = new Vector3(10, 0, 0);
            });
            // At 0.1 s the plane is at x −2, not yet in the pickup; the damage drops it to 100, so
            // the 30 heal shows as 130.
            Engine.Run(0.1f);
            plane.Damage(0, 100);

            Engine.Run(0.5f);

            Assert.Equal(130, plane.Health);
            // Unity's == on a component is true once it is destroyed.
            Assert.True(pickup == null);
        }

        [Fact]
        public void AGunThatNeedsLineOfSightDoesNotFireAtAWall()
        {
            Engine.Fresh();
            Gun gun = null;
            GameObject wall = null;
            Engine.Scene(() =>
            {
                GameObject barrel = new GameObject("Gun");
                barrel.transform.rotation = Quaternion.LookRotation(Vector3.right);
                gun = barrel.Add<Gun>().Set("m_ClipSize", 10).Set("m_ClipAmmo", 10);
                // With line of sight required, a shot spends ammo only when what lies ahead along
                // +x is tagged Player; the untagged wall blocks it.
                gun.RequireLineOfSight = true;
                wall = Box("Wall", new Vector3(5, 0, 0), Vector3.one);
            });
            Engine.Run(0.1f);

            gun.Shoot();
            Assert.Equal(10, gun.ClipAmmo);
            wall.tag = "Player";
            gun.Shoot();
            Assert.Equal(9, gun.ClipAmmo);
        }

        [Fact]
        public void KillBoxesKillEntitiesTheyAcceptAndRemoveWhatFallsIn()
        {
            Engine.Fresh();
            Entity plane = null, bird = null;
            GameObject rock = null;
            Engine.Scene(() =>
            {
                // The entity kill box rejects the Bird tag; the plain kill box at x 20 removes
                // whatever falls in, with or without an Entity.
                Box("Whirlpool", Vector3.zero, new Vector3(4, 1, 4)).Add<EntityKillBox>().Set("m_RejectedTags", new[] { "Bird" }).GetComponent<Collider>().isTrigger = true;
                Box("Abyss", new Vector3(20, 0, 0), new Vector3(4, 1, 4)).Add<KillBox>().GetComponent<Collider>().isTrigger = true;
                plane = Target(new Vector3(0, 3, 0));
                bird = Target(new Vector3(0, 3, 0.01f));
                bird.tag = "Bird";
                rock = Box("Rock", new Vector3(20, 3, 0), Vector3.one);
                foreach (GameObject faller in new[] { plane.gameObject, bird.gameObject, rock }) faller.Add<Rigidbody>();
            });

            // One second of falling from height 3 brings all three into the triggers below.
            Engine.Run(1.0f);

            Assert.True(plane == null);
            Assert.False(bird == null);
            Assert.True(rock == null);
        }
    }
}
