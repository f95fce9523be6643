using UnityEngine;

namespace Player
{
    /// <summary>
    /// The "Autoban" scene, loaded over the gameplay: a highway of seven lanes, 0-2 running the
    /// other way behind a guard rail, a gas station by the road, its cars, obstacles, people
    /// walking its edges and a hitchhiker.
    /// </summary>
    static class Autoban
    {
        [SceneBuilder("Autoban")]
        static void Build()
        {
            GameObject root = Player.Build.Go("Autoban");
            AutobanEnvironment env = Player.Build.Add<AutobanEnvironment>(root);
            var lanes = new LaneSpecification[7];
            for (int i = 0; i < lanes.Length; i++)
            {
                lanes[i] = City.Lane(1.5f - i, 6f - i, 0.7f + i * 0.05f, true, i <= 2);
            }
            City.Build(env, Environments.Autobaan, lanes, 4);

            env.carPrefabs = new[]
            {
                City.CarPrefab("Peugeot 405", CarType.Peugeot405, 4f),
                City.CarPrefab("Megan", CarType.Megan, 4.5f),
                City.CarPrefab("Van", CarType.Van, 3.5f, 1.8f),
            };
            env.carsNeeded = 6;
            env.carsDistance = 20f;

            env.obstacles = new[]
            {
                City.Obstacle("Tyre", root.transform, 0.4f),
                City.Obstacle("Road Works", root.transform),
                City.Obstacle("Cone", root.transform, 0.3f),
            };
            env.obstaclesDistance = 30f;

            env.people = new NPC[]
            {
                City.PasserBy("Traveller", NPCType.MardTehrani, root.transform),
                City.Dog("Stray Dog", root.transform),
            };
            env.peopleDistance = 40f;
            env.hitchhikers = new[] { City.Hitchhiker("Hitchhiker", NPCType.MardDehati, root.transform) };

            // The rail stands between the reverse lanes and the others.
            env.guardRail = JadeShomaal.Rail(root.transform);
            env.guardRailLengthMin = 60;
            env.guardRailLengthMax = 120;
            env.gasStationTransform = Player.Build.Go("Gas Station", root.transform).transform;
            env.gasStationMin = 300;
            env.gasStationMax = 600;
        }
    }
}
