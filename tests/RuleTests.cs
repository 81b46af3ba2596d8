/*
 * Xunit facts for the Gun and Entity rules, run without any of the example's scenes. Each test
 * calls Engine.Fresh, builds bare GameObjects inside Engine.Scene, and sets private fields by name
 * with Set. It then advances time with Engine.Run and asserts on ammo, health, score and objective
 * counts. Reload and burst behaviour only shows up once simulated time has passed, so the Run
 * calls sit between the actions and the assertions.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Rules that the game rests on and that need no scene of the example.
    public class RuleTests
    {
        [Fact]
        public void AGunEmptiesItsClipThenReloadsFromReserveAfterTheDelay()
        {
            Engine.Fresh();
            Gun gun = null;
            // The clip holds 3 and is full, with 4 rounds in reserve and a 0.5 second reload
            // delay.
            Engine.Scene(() => gun = new GameObject("Gun").Add<Gun>()
                .Set("m_ClipSize", 3).Set("m_ClipAmmo", 3).Set("m_CurrentAmmo", 4).Set("m_ReloadDelay", 0.5f));
            Engine.Run(0.1f);

            for (int i = 0; i < 3; i++) gun.Shoot();
            Assert.Equal(0, gun.ClipAmmo);
            // A fourth shot on an empty clip starts the reload, so ResetGunReload reports true
            // once and false while that reload is pending.
            gun.Shoot();
            Assert.True(gun.ResetGunReload());
            Assert.False(gun.ResetGunReload());
            // 0.4 seconds is still under the 0.5 delay, so the clip stays empty. The next 0.15
            // seconds passes the delay, the clip refills to 3, and the reserve drops from 4 to 1.
            Engine.Run(0.4f);
            Assert.Equal(0, gun.ClipAmmo);
            Engine.Run(0.15f);
            Assert.Equal(3, gun.ClipAmmo);
            Assert.Equal(1, gun.Get("m_CurrentAmmo"));

            for (int i = 0; i < 3; i++) gun.Shoot();
            gun.Shoot();
            // This cycle has only 1 round in reserve, so the refill gives a clip of 1 rather than
            // 3.
            Engine.Run(0.6f);
            Assert.Equal(1, gun.ClipAmmo);
            gun.Shoot();
            gun.Shoot();
            // The reserve is now empty, so another reload leaves the clip at 0.
            Engine.Run(0.6f);
            Assert.Equal(0, gun.ClipAmmo);
        }

        [Fact]
        public void ABurstGunStopsAfterItsBurstUntilReset()
        {
            Engine.Fresh();
            Gun gun = null;
            // Ten rounds, bursts of 3, and 0.05 seconds between shots, so a burst ends well within
            // each 0.5 second wait.
            Engine.Scene(() => gun = new GameObject("Gun").Add<Gun>().Set("m_ClipSize", 10).Set("m_ClipAmmo", 10)
                .Set("m_UseBurstFire", true).Set("m_ProjectilesPerBurst", 3).Set("m_FireRate", 0.05f));
            Engine.Run(0.1f);

            gun.Shoot();
            Engine.Run(0.5f);
            // One Shoot call fires the whole burst over time: 10 minus 3 leaves 7.
            Assert.Equal(7, gun.ClipAmmo);
            gun.Shoot();
            Engine.Run(0.5f);
            // Shooting again before ResetBurstAmount fires nothing.
            Assert.Equal(7, gun.ClipAmmo);
            gun.ResetBurstAmount();
            Engine.Run(0.1f);
            gun.Shoot();
            Engine.Run(0.5f);
            // After the reset, a second burst takes the clip from 7 to 4.
            Assert.Equal(4, gun.ClipAmmo);
        }

        [Fact]
        public void AGunThatIgnoresAmmoAndReloadRefillsOneRoundAtOnce()
        {
            Engine.Fresh();
            Gun gun = null;
            Engine.Scene(() => gun = new GameObject("Gun").Add<Gun>().Set("m_IgnoreAmmo", true).Set("m_IgnoreReload", true).Set("m_ClipSize", 30));
            Engine.Run(0.1f);

            gun.Shoot();
            // With ammo and reload ignored, the clip reads 1 after a shot and 0 after the next,
            // and no reload is reported.
            Assert.Equal(1, gun.ClipAmmo);
            gun.Shoot();
            Assert.Equal(0, gun.ClipAmmo);
            Assert.False(gun.ResetGunReload());
        }

        [Fact]
        public void AnEntityTakesDamageDiesAndScoresThroughTheGameController()
        {
            Engine.Fresh();
            Entity entity = null;
            GameController controller = null;
            Engine.Scene(() =>
            {
                controller = new GameObject("GameController").Add<GameController>();
                // The target is worth 250 points and counts as a main objective, which the
                // controller sees after the first frame.
                entity = new GameObject("Target").Add<Entity>().Set("m_Points", 250.0f).Set("m_ObjectiveType", eObjectiveType.Main);
            });
            Engine.Run(0.1f);
            Assert.Equal(1, GameController.ObjectivesRemaining);

            entity.Damage(0, 20);
            // 20 damage leaves 30, so health starts at 50. The hit also adds a
            // FlashAndGrowNotJustForTheShow component.
            Assert.Equal(30, entity.Health);
            Assert.NotNull(entity.GetComponent<FlashAndGrowNotJustForTheShow>());
            entity.Heal(100);
            // Healing 100 is capped at the starting 50.
            Assert.Equal(50, entity.Health);
            entity.Damage(0, 50);
            Engine.Run(0.1f);

            // Unity's overloaded equality reports a destroyed object as null, which is how the
            // death is observed after a frame.
            Assert.True(entity == null);
            Assert.Equal(250, controller.Score);
            Assert.Equal(0, GameController.ObjectivesRemaining);
            // Killing the already destroyed entity scores nothing more and leaves the objective
            // count at 0.
            entity.Kill();
            Assert.Equal(250, controller.Score);
            Assert.Equal(0, GameController.ObjectivesRemaining);
        }

        [Fact]
        public void AnInvulnerableEntityCannotBeKilled()
        {
            Engine.Fresh();
            Entity entity = null;
            // m_IsInvunrable is the field's name as the Entity class declares it.
            Engine.Scene(() => entity = new GameObject("Wall").Add<Entity>().Set("m_IsInvunrable", true));
            Engine.Run(0.1f);

            entity.Damage(0, 100);
            entity.Kill();
            Engine.Run(0.1f);

            Assert.False(entity == null);
            // Neither 100 damage nor Kill lowered health or removed the object.
            Assert.Equal(50, entity.Health);
        }
    }
}
