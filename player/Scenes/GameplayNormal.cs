using UnityEngine;

namespace Player
{
    /// <summary>
    /// The "Gameplay [Normal]" scene: NormalGamePlay with its music, the three pools of street
    /// coins, the pools of coins shown for a reward (5, 2 and 1, the order the gameplay splits an
    /// amount in), the near-miss effects, the move balance panel and the dialogue player. It loads
    /// "Gameplay UI" and then the selected city over itself.
    /// </summary>
    static class GameplayNormal
    {
        [SceneBuilder("Gameplay [Normal]")]
        static void Build()
        {
            GameObject root = Player.Build.Go("Gameplay");
            NormalGamePlay gameplay = Player.Build.Add<NormalGamePlay>(root);
            gameplay.scene = Scenes.Gameplay;
            // The loading screen stays until the city is in: EnvironmentLoaded reports the scene.
            gameplay.manualLoad = true;
            gameplay.musicClips = City.Clips("Music", 3, 120f);
            gameplay.musicLowVolume = 0.3f;
            gameplay.coinsPools = new[] { CoinsPool("Coins 1", 1, root.transform), CoinsPool("Coins 2", 1, root.transform), CoinsPool("Coins 3", 2, root.transform) };
            gameplay.showingCoinsPool = new[] { ShowingCoins(5, root.transform), ShowingCoins(2, root.transform), ShowingCoins(1, root.transform) };

            gameplay.nearMissPool = Player.Build.Add<NearMissEffectsPool>(Player.Build.Go("Near Misses", root.transform));
            gameplay.nearMissPool.poolTransform = gameplay.nearMissPool.transform;
            gameplay.nearMissPool.prefab = Player.Build.Prefab(City.Item<NearMissEffect>("Near Miss", null).gameObject);
            gameplay.nearMissPool.count = 3;

            MoveBalancePanel panel = City.Item<MoveBalancePanel>("Move Balance", root.transform);
            panel.minHitForce = 0.3f;
            panel.maxHitForce = 1f;
            panel.hitDuration = 0.5f;
            panel.minForce = 0.2f;
            panel.maxForce = 1f;
            panel.increaseForce = 0.1f;
            gameplay.moveBalancePanel = panel;

            Player.Build.Add<DialogueEngine>(Player.Build.Go("Dialogue", root.transform));
        }

        // A pool of coins of one value; a coin's collect clip gives it back to the pool.
        internal static CoinsPool CoinsPool(string name, int value, Transform parent)
        {
            CoinsPool pool = Player.Build.Add<CoinsPool>(Player.Build.Go(name, parent));
            pool.poolTransform = pool.transform;
            Coin coin = City.Item<Coin>("Coin", null);
            coin.value = value;
            coin.leftX = -0.3f;
            coin.rightX = 0.3f;
            coin.myAnimator = coin.gameObject.AddComponent<Animator>();
            coin.myAnimator.AddClip("collect", 0.3f, (0.3f, "AnimDone"));
            pool.prefab = Player.Build.Prefab(coin.gameObject);
            pool.count = 10;
            return pool;
        }

        internal static ShowingCoinsPool ShowingCoins(int value, Transform parent)
        {
            ShowingCoinsPool pool = Player.Build.Add<ShowingCoinsPool>(Player.Build.Go("Showing Coins " + value, parent));
            pool.poolTransform = pool.transform;
            ShowingCoin coin = City.Item<ShowingCoin>("Coin " + value, null);
            coin.value = value;
            pool.prefab = Player.Build.Prefab(coin.gameObject);
            pool.count = 5;
            return pool;
        }
    }
}
