/*
 * Builds the Jade Shomaal scene's environment in code. A root object gets a JadeShomalEnvironment,
 * and City.Build sets it up with a four-lane list. The car, obstacle, passer-by and hitchhiker
 * arrays, their spacing distances, a tunnel and a guard rail are then filled in. Rail and Pieces
 * are public, so other builders can make the same guard rail and numbered piece lists.
 */
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The "Jade Shomaal" scene, loaded over the gameplay: a northern road of two lanes between
    /// its shoulders, with a tunnel over the shoulders and a guard rail now and then, and its
    /// cars, obstacles, people and a hitchhiker.
    /// </summary>
    static class JadeShomaal
    {
        [SceneBuilder("Jade Shomaal")]
        static void Build()
        {
            GameObject root = Player.Build.Go("Jade Shomaal");
            JadeShomalEnvironment env = Player.Build.Add<JadeShomalEnvironment>(root);
            // The lanes' first value steps down by one from 0.5 to -2.5 and their second from 3 to
            // 0, and only the middle two pass true.
            LaneSpecification[] lanes =
            {
                City.Lane(0.5f, 3f, 0.85f, false),
                City.Lane(-0.5f, 2f, 0.9f, true),
                City.Lane(-1.5f, 1f, 0.95f, true),
                City.Lane(-2.5f, 0f, 1f, false),
            };
            // The fields below are assigned after City.Build, so they hold this scene's values
            // whatever it leaves in them.
            City.Build(env, Environments.JadeShomaal, lanes, 2);

            env.carPrefabs = new[]
            {
                City.CarPrefab("Peykan", CarType.Peykan, 3f),
                City.CarPrefab("Nissan", CarType.Nissan, 2.5f, 1.5f),
            };
            env.carsNeeded = 3;
            env.carsDistance = 30f;
            env.simelateousCars = 1;

            // The cow has its own helper because, unlike the rock and puddle, it gets sideways
            // bounds and a sound clip.
            env.obstacles = new[]
            {
                City.Obstacle("Rock", root.transform),
                City.Obstacle("Puddle", root.transform),
                _Cow(root.transform),
            };
            env.obstaclesDistance = 25f;

            env.people = new NPC[]
            {
                City.PasserBy("Villager", NPCType.MardShomali, root.transform),
                City.PasserBy("Village Woman", NPCType.ZanShomali, root.transform),
                City.PasserBy("Rooster", NPCType.Khoroos, root.transform),
            };
            env.peopleDistance = 35f;
            env.hitchhikers = new[] { City.Hitchhiker("Hitchhiker", NPCType.PiremardShomali, root.transform) };

            // The tunnel over both shoulders, with its two walls at its mouth.
            env.tunnel = City.Item<Tunnel>("Tunnel", root.transform);
            Loader.Label("Tunnel", env.tunnel.transform);
            // Six loop pieces under the tunnel, in creation order, so index 0 is "Tunnel Piece 1".
            env.tunnel.loopPiecesTransforms = Pieces("Tunnel Piece", 6, env.tunnel.transform);
            env.tunnel.topObstacle = City.Obstacle("Tunnel Mouth", env.tunnel.transform, 1f);
            env.tunnel.downObstacle = City.Obstacle("Tunnel Wall", env.tunnel.transform, 1f);
            env.tunnelLengthMin = 40;
            env.tunnelLengthMax = 80;

            env.guardRail = Rail(root.transform);
            env.guardRailLengthMin = 30;
            env.guardRailLengthMax = 60;
        }

        /// <summary>
        /// The cow's sideways bounds are symmetric about zero, from -0.8 to 0.8, and its clips come
        /// from City.Clips.
        /// </summary>
        static Cow _Cow(Transform parent)
        {
            Cow cow = City.Item<Cow>("Cow", parent);
            cow.Text = "Cow";
            cow.leftX = -0.8f;
            cow.rightX = 0.8f;
            cow.clips = City.Clips("Moo");
            Loader.Label("Cow", cow.transform);
            return cow;
        }

        /// <summary>A guard rail of loop pieces between its start and end caps.</summary>
        public static GuardRail Rail(Transform parent)
        {
            GuardRail rail = City.Item<GuardRail>("Guard Rail", parent);
            rail.Text = "Guard Rail";
            rail.collidingType = ObstacleCollidingType.BetweenLanes;
            // Six loop pieces and two ends, so startEndTransforms[0] is "Rail End 1" and [1] is
            // "Rail End 2".
            rail.loopPiecesTransforms = Pieces("Rail Piece", 6, rail.transform);
            rail.startEndTransforms = Pieces("Rail End", 2, rail.transform);
            Loader.Label("Guard Rail", rail.transform);
            return rail;
        }

        /// <summary>
        /// Makes count new children under parent and returns their transforms in creation order. A
        /// count of 0 gives an empty array, and a negative count throws at the allocation.
        /// </summary>
        public static Transform[] Pieces(string name, int count, Transform parent)
        {
            var pieces = new Transform[count];
            for (int i = 0; i < count; i++)
            {
                // The i + 1 makes names start at 1 while the array index starts at 0.
                pieces[i] = Player.Build.Go(name + " " + (i + 1), parent).transform;
            }
            return pieces;
        }
    }
}
