/*
 * Tests for bombs, the nuclear blast and turrets. Most start through LevelTests.Level, naming a
 * map, a plane and a door prefab. They drive input with play.Do and wait on conditions with
 * play.Until. They inspect spawned objects by their instantiated names, as in "Bomblet(Clone)".
 * The nuclear test also builds a RadialMesh by hand and checks its geometry. The turret test
 * builds its whole scene directly with Engine.Scene, like the rule tests.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The rules that bombs, special explosions and turrets rest on, with the example's prefabs.
    public class WeaponTests
    {
        /// <summary>
        /// Matches exact names, so instantiated prefabs must be asked for with Unity's "(Clone)"
        /// suffix.
        /// </summary>
        static int Count(string a_Name) { return Host.SceneObjects().Count(g => g.name == a_Name); }

        [Fact]
        public void AClusterBombSplitsNearTheGround()
        {
            Play play = LevelTests.Level("WaterIsland", "Spitfire", null, "ClusterDoor");
            // Left Control releases the loaded weapon, and the cluster bomb is alone before it
            // splits.
            play.Do("key LeftControl", "wait 0.2");
            Assert.Equal(1, Count("ClusterBomb(Clone)"));
            Assert.Equal(0, Count("Bomblet(Clone)"));
            // Once the cluster bomb is gone, it has split into 4 to 7 bomblets, each between
            // heights 6 and 9.
            play.Until(() => Count("ClusterBomb(Clone)") == 0);
            int bomblets = Count("Bomblet(Clone)");
            Assert.InRange(bomblets, 4, 7);
            Assert.All(Host.SceneObjects().Where(g => g.name == "Bomblet(Clone)"), g => Assert.InRange(g.transform.position.y, 6, 9));
            play.Do("wait 1.5");
            // Some bomblets are gone 1.5 seconds later.
            Assert.True(Count("Bomblet(Clone)") < bomblets);
        }

        [Fact]
        public void ATorpedoRunsOnceItIsInTheWater()
        {
            Play play = LevelTests.Level("WaterIsland", "Stuka", null, "TorpedoDoor");
            // The torpedo is released only after the plane's pivot reaches x 29.
            play.Until(() => LevelTests.Pivot.x >= 29);
            play.Do("key LeftControl");
            Torpedo torpedo = Play.Find<Torpedo>("Torpedo(Clone)");
            play.Until(() => (bool)torpedo.Get("m_InWater"));
            // Entering the water makes exactly one splash and disables the torpedo's AudioSource.
            Assert.Equal(1, Count("Splash(Clone)"));
            Assert.False(torpedo.GetComponent<AudioSource>().enabled);
            float speed = torpedo.MyRigidbody.velocity.x;
            play.Do("wait 0.3");
            // Within 0.3 seconds in the water the forward speed rises by more than 2, and no
            // second splash appears.
            Assert.True(torpedo.MyRigidbody.velocity.x > speed + 2);
            Assert.Equal(1, Count("Splash(Clone)"));
        }

        [Fact]
        public void ANuclearBlastGrowsDamagesEachObjectOnceAndGoes()
        {
            Play play = LevelTests.Level("WaterIsland", "Stuka", null, "NukeDoor");
            // The bunker is looked up before the drop so that its destruction can be checked
            // later.
            Entity bunker = Play.Find<Entity>("Atoll(Clone)/Bunker#1");
            play.Do("key LeftControl");
            play.Until(() => Count("NukeBlast(Clone)") == 1);
            NuclearDamageController blast = Play.Find<NuclearDamageController>("NukeBlast(Clone)");
            // The blast carries two RadialMesh children.
            Assert.Equal(2, blast.GetComponentsInChildren<RadialMesh>().Length);
            play.Do("wait 0.2");
            float radius = blast.m_EffectiveRadius;
            play.Do("wait 0.5");
            // The effective radius keeps growing between the two samples.
            Assert.True(blast.m_EffectiveRadius > radius);
            Assert.True(bunker == null);
            List<GameObject> damaged = (List<GameObject>)blast.Get("m_AlreadyDamaged");
            // The blast records what it has hit, and no object appears twice in that record.
            Assert.Equal(damaged.Count, damaged.Distinct().Count());
            play.Do("wait 3");
            Assert.Equal(0, Count("NukeBlast(Clone)"));

            // A quarter ring from radius 1 to 2 in segments of 45 degrees covers two of them.
            RadialMesh ring = new GameObject("Ring").Add<RadialMesh>();
            ring.Initialise(2, 1, 8, 0.5f, 25);
            Mesh mesh = ring.GetComponent<MeshFilter>().mesh;
            // Every vertex lies between radius 1 and 2, within a tolerance of 0.001.
            Assert.All(mesh.vertices, v => Assert.InRange(v.magnitude, 0.999f, 2.001f));
            int[] indices = (int[])mesh.Get("m_Indices");
            float area = 0;
            for (int i = 0; i < indices.Length; i += 3)
                area += Vector3.Cross(mesh.vertices[indices[i + 1]] - mesh.vertices[indices[i]], mesh.vertices[indices[i + 2]] - mesh.vertices[indices[i]]).magnitude / 2;
            // Each 45 degree segment spans the outer triangle, ½·2²·sin 45°, minus the inner one,
            // ½·1²·sin 45°, which is 1.5·sin 45°. Two segments give 3·sin 45°, about 2.121,
            // checked to 3 decimal places.
            Assert.Equal(3 * Mathf.Sin(Mathf.PI / 4), area, 3);
        }

        [Fact]
        public void ATurretWithAClearGapHoldsFireWhileSomethingIsInTheWay()
        {
            Engine.Fresh();
            Gun gun = null;
            GameObject wall = null;
            Engine.Scene(() =>
            {
                GameObject tower = new GameObject("Turret");
                // The trigger sphere of radius 10 around the tower at the origin is the range
                // within which Player-tagged objects are accepted.
                tower.Add<SphereCollider>().isTrigger = true;
                tower.GetComponent<SphereCollider>().radius = 10;
                tower.Add<Turret>().Set("m_AcceptedTags", new[] { "Player" }).m_UseClearGap = true;
                gun = tower.Child("Gun").Add<Gun>().Set("m_ClipSize", 10).Set("m_ClipAmmo", 10);
                GameObject plane = new GameObject("Plane");
                plane.tag = "Player";
                // The plane sits at x 6, inside that range, with the wall at x 3 between it and
                // the tower.
                plane.transform.position = new Vector3(6, 0, 0);
                plane.Add<BoxCollider>();
                plane.Add<Rigidbody>().useGravity = false;
                plane.Add<Entity>();
                wall = new GameObject("Wall");
                wall.transform.position = new Vector3(3, 0, 0);
                wall.Add<BoxCollider>().size = new Vector3(0.5f, 3, 3);
            });
            Engine.Run(0.5f);
            // While the wall blocks the gap, no round is fired.
            Assert.Equal(10, gun.ClipAmmo);

            Object.Destroy(wall);
            Engine.Run(0.5f);
            // With the wall gone, the gun fires at the plane.
            Assert.True(gun.ClipAmmo < 10);
        }
    }
}
