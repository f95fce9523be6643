using UnityEngine;

namespace Player
{
    /// <summary>
    /// The "Raamsar" scene, loaded over the gameplay: a seaside street of three lanes between two
    /// sidewalks, with its cars, obstacles, people and a hitchhiker.
    /// </summary>
    static class Raamsar
    {
        [SceneBuilder("Raamsar")]
        static void Build()
        {
            GameObject root = Player.Build.Go("Raamsar");
            RaamsarEnvironment env = Player.Build.Add<RaamsarEnvironment>(root);
            City.Build(env, Environments.Raamsar, City.StreetLanes(), 2);

            env.carPrefabs = new[]
            {
                City.CarPrefab("Pride", CarType.Pride, 3f),
                City.CarPrefab("Peugeot 405", CarType.Peugeot405, 3.5f),
            };

            env.obstacles = new[]
            {
                City.Obstacle("Fruit Stand", root.transform),
                City.Obstacle("Barrier", root.transform),
                City.Obstacle("Boat", root.transform, 1f),
            };

            env.people = new NPC[]
            {
                City.PasserBy("Fisherman", NPCType.MardShomali, root.transform),
                City.PasserBy("Woman", NPCType.ZanShomali, root.transform),
                City.Thrower("Boy", NPCType.BacheShomali, root.transform),
            };
            env.hitchhikers = new[] { City.Hitchhiker("Hitchhiker", NPCType.PiremardShomali, root.transform) };
        }
    }
}
