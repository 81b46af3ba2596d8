/*
 * Checks cPlayerData against its save file: one instance buys, selects and saves, and a new
 * instance over the same data folder must read back the same state, keeping a field it does not
 * use. Engine.Fresh empties the folder so each test starts from nothing.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class PlayerDataTests
    {
        [Fact]
        public void ASaveIsReadBackByANewPlayerData()
        {
            Engine.Fresh();
            cPlayerData first = new cPlayerData();
            first.AddMoney(1500);
            first.UnlockPlane("Spitfire");
            first.UnlockLevel("Endless");
            first.SetSelectedPlane("Spitfire");
            first.AddPlaneDefaults("Spitfire");
            // Speed upgrade 1 costs 500 and the gun upgrade 100, so 1500 − 500 − 100 leaves the
            // 900 read back below.
            Assert.True(first.UnlockUpgrade(cPlayerData.eUpgradeType.Speed, "Spitfire", "1", 500));
            first.SelectUpgrade(cPlayerData.eUpgradeType.Speed, "Spitfire", "1");
            first.UnlockUpgrade(cPlayerData.eUpgradeType.Gun, "Spitfire", "Burst", 100);
            first.SavePlayerData();
            // A field the class does not use is appended to the saved text; the second save must
            // keep it at the end.
            File.WriteAllText(Path.Combine(Engine.Data, "PlayerData.data"),
                File.ReadAllText(Path.Combine(Engine.Data, "PlayerData.data")) + "|Specials:Nuke.2*;Flare.5");

            cPlayerData second = new cPlayerData();

            Assert.Equal(900, second.Money);
            Assert.True(second.IsPlaneUnlocked("Spitfire"));
            Assert.True(second.IsLevelUnlocked("Endless"));
            Assert.Equal("Spitfire", second.SelectedPlane);
            Assert.Equal(1, second.GetSelectedUpgrade(cPlayerData.eUpgradeType.Speed, "Spitfire"));
            Assert.True(second.IsUpgradeUnlocked(cPlayerData.eUpgradeType.Speed, "Spitfire", "0"));
            Assert.True(second.IsUpgradeUnlocked(cPlayerData.eUpgradeType.Gun, "Spitfire", "Burst"));
            // The gun upgrade was bought but never selected, so the gun selection reads None.
            Assert.Equal("None", second.GetSelectedUpgradeString(cPlayerData.eUpgradeType.Gun, "Spitfire"));
            Assert.True(second.PlaneHasDefaults("Spitfire"));
            second.SavePlayerData();
            Assert.EndsWith("|Specials:Nuke.2*;Flare.5", File.ReadAllText(Path.Combine(Engine.Data, "PlayerData.data")));
        }

        [Fact]
        public void AnUpgradeTooDearIsNotBought()
        {
            Engine.Fresh();
            cPlayerData data = new cPlayerData();
            data.AddMoney(100);

            // A price of 101 against 100 money is refused, leaving the money and the lock
            // unchanged.
            Assert.False(data.UnlockUpgrade(cPlayerData.eUpgradeType.Bomb, "Stuka", "Cluster", 101));
            Assert.Equal(100, data.Money);
            Assert.False(data.IsUpgradeUnlocked(cPlayerData.eUpgradeType.Bomb, "Stuka", "Cluster"));
        }
    }
}
