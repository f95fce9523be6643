using UnityEngine;

namespace Player
{
    /// <summary>
    /// The "Japan" scene, loaded over the gameplay once the story has ended: a street of three
    /// lanes between two sidewalks, with its cars, obstacles, people and a hitchhiker.
    /// </summary>
    static class Japan
    {
        [SceneBuilder("Japan")]
        static void Build()
        {
            GameObject root = Player.Build.Go("Japan");
            JapanEnvironment env = Player.Build.Add<JapanEnvironment>(root);
            City.Build(env, Environments.Japan, City.StreetLanes(), 2);

            env.carPrefabs = new[]
            {
                City.CarPrefab("Toyota", CarType.Toyota, 3.5f),
                City.CarPrefab("Nissan", CarType.Nissan, 3f, 1.5f),
            };

            env.obstacles = new[]
            {
                City.Obstacle("Vending Machine", root.transform),
                City.Obstacle("Cone", root.transform, 0.3f),
                City.Obstacle("Bicycle", root.transform),
            };

            env.people = new NPC[]
            {
                City.PasserBy("Salaryman", NPCType.Mard1J, root.transform),
                City.PasserBy("Girl", NPCType.DokhtareJavoonJ, root.transform),
                City.PasserBy("Kid", NPCType.BacheJ, root.transform),
            };
            env.hitchhikers = new[] { City.Hitchhiker("Hitchhiker", NPCType.PesareJavanJ, root.transform) };
        }
    }
}
