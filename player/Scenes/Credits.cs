using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The "Credits" scene: the credit lines scrolling up, the exit button, and below them the
    /// biker, the runner and a passenger acting, dressed in the player's clothes.
    /// </summary>
    static class Credits
    {
        [SceneBuilder("Credits")]
        static void Build()
        {
            GameObject root = Player.Build.Go("Credits");
            CreditsScene scene = Player.Build.Add<CreditsScene>(root);
            scene.scene = Scenes.Credits;
            // Its Start calls SceneLoaded itself once the actors are set.
            scene.manualLoad = true;
            scene.cameraFixedWidth = 8.89f;
            scene.initialStartY = -300f;
            scene.startY = -300f;
            scene.endY = 500f;
            scene.speed = 50f;

            GameObject view = Player.Build.Go("Scroll View", root.transform);
            view.AddComponent<RectTransform>();
            scene.scroll = view.AddComponent<ScrollRect>();
            scene.mask = view.AddComponent<Mask>();
            scene.mask.enabled = false;
            UnityEngine.Object.DestroyImmediate(scene.contentTransform.gameObject);
            scene.contentTransform = Player.Build.Go("Content", view.transform).AddComponent<RectTransform>();
            string[] lines = { "Motor Runner", "Game design, art and code: the team", "Music and voices: the cast", "Thank you for playing!" };
            for (int i = 0; i < lines.Length; i++)
            {
                Player.Build.Ui<Text>("Line " + i, scene.contentTransform).text = lines[i];
            }
            Loader.Label("Exit", Player.Build.Go("Exit Button", root.transform).transform);

            scene.biker = _Biker(root.transform);
            scene.runner = City.Item<RunnerHeroController>("Runner", root.transform);
            scene.runner.normalSpeed = 3f;
            scene.runner.fastSpeed = 5f;
            scene.runner.laneManager = City.Item<HeroLaneManager>("Lane Manager", scene.runner.transform);
            scene.runner.heroDresser = Loader.BuildDresser(Player.Build.Go("Body", scene.runner.laneManager.transform));
            scene.companion = City.Item<Companion>("Passenger", root.transform);
            scene.companion.positionOffset = new Vector3(-0.4f, 0.3f, 0f);
            // Left empty in the scene: the first HopOn keeps where the passenger stood.
            UnityEngine.Object.DestroyImmediate(scene.companion.defaultParent.gameObject);
            scene.companion.defaultParent = null;
        }

        // The biker: hero, lane manager, a bike with its wheels, and the rider on it.
        static NormalHeroController _Biker(Transform parent)
        {
            NormalHeroController biker = City.Item<NormalHeroController>("Biker", parent);
            biker.normalSpeed = 4f;
            biker.wheelieSpeed = 5f;
            biker.moveClips = new AudioClip[0];
            biker.dropOffCompanionClips = new AudioClip[0];
            biker.laneManager = City.Item<HeroLaneManager>("Lane Manager", biker.transform);
            Bike bike = City.Item<Bike>("Bike", biker.laneManager.transform);
            biker.bike = bike;
            biker.bikeRider = Loader.BuildRider(bike.transform);
            biker.heroDresser = biker.bikeRider.GetComponent<HeroDresser>();
            return biker;
        }
    }
}
