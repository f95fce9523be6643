using UnityEngine;

namespace Player
{
    /// <summary>
    /// The "Gameplay [Chasing]" scene: ChasingGamePlay with the runner (RunnerHeroController, its
    /// lane manager carrying the body the player's clothes go on), the donkey it can jump on, the
    /// thief riding off on the player's bike, the coin pools (street coins of 1, 1 and 2; shown
    /// coins of 5, 2 and 1) and the near-miss effects. It loads "Gameplay UI" and then the story's
    /// city over itself, the city where the chase is run.
    /// </summary>
    static class GameplayChasing
    {
        [SceneBuilder("Gameplay [Chasing]")]
        static void Build()
        {
            GameObject root = Player.Build.Go("Gameplay");
            ChasingGamePlay gameplay = Player.Build.Add<ChasingGamePlay>(root);
            gameplay.scene = Scenes.Gameplay;
            gameplay.musicClips = City.Clips("Chase Music", 2, 120f);
            gameplay.musicLowVolume = 0.3f;
            gameplay.coinsPools = new[] { GameplayNormal.CoinsPool("Coins 1", 1, root.transform), GameplayNormal.CoinsPool("Coins 2", 1, root.transform), GameplayNormal.CoinsPool("Coins 3", 2, root.transform) };
            gameplay.showingCoinsPool = new[] { GameplayNormal.ShowingCoins(5, root.transform), GameplayNormal.ShowingCoins(2, root.transform), GameplayNormal.ShowingCoins(1, root.transform) };
            gameplay.nearMissPool = Player.Build.Add<NearMissEffectsPool>(Player.Build.Go("Near Misses", root.transform));
            gameplay.nearMissPool.poolTransform = gameplay.nearMissPool.transform;
            gameplay.nearMissPool.prefab = Player.Build.Prefab(City.Item<NearMissEffect>("Near Miss", null).gameObject);
            gameplay.nearMissPool.count = 2;

            gameplay.heroController = _Runner();
            gameplay.heroDresser = gameplay.heroController.heroDresser;
            gameplay.baseHero = gameplay.heroController;

            Donkey donkey = City.Item<Donkey>("Donkey", null);
            donkey.leftX = -0.8f;
            donkey.rightX = 0.8f;
            donkey.donkeyBack.localPosition = new Vector3(0f, 0.6f, 0f);
            donkey.speed = 7f;
            donkey.fastSpeed = 10f;
            donkey.refrenceSpeed = 7f;
            donkey.fastRefrenceSpeed = 10f;
            donkey.Deactivate();
            gameplay.donkey = donkey;

            BikeThief thief = City.Item<BikeThief>("Thief", null);
            thief.leftX = -1f;
            thief.rightX = 1f;
            thief.speed = 4f;
            thief.laneManager = City.Item<HeroLaneManager>("Lane Manager", thief.transform);
            thief.Deactivate();
            gameplay.bikeThief = thief;
        }

        // The runner: lane manager and dresser as the bike hero's, running at 5 and sprinting at 8.
        static RunnerHeroController _Runner()
        {
            RunnerHeroController runner = City.Item<RunnerHeroController>("Runner", null);
            runner.normalSpeed = 5f;
            runner.fastSpeed = 8f;
            runner.JumpDuration = 0.5f;
            runner.jumpBreakPercent = 0.5f;
            Object.DestroyImmediate(runner.myAnimator.gameObject);
            runner.myAnimator = runner.gameObject.AddComponent<Animator>();

            HeroLaneManager lanes = City.Item<HeroLaneManager>("Lane Manager", runner.transform);
            var curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
            lanes.moveCurve = curve;
            lanes.scaleCurve = curve;
            lanes.scaleCurveDown = curve;
            lanes.laneChangeDuration = 0.3f;
            lanes.correctionDuration = 0.1f;
            runner.laneManager = lanes;

            runner.heroDresser = Loader.BuildDresser(Player.Build.Go("Body", lanes.transform));
            Object.DestroyImmediate(runner.headTransform.gameObject);
            runner.headTransform = runner.heroDresser.bodyPartTransforms[(int)BodyParts.Head];
            return runner;
        }
    }
}
