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
            LaneSpecification[] lanes =
            {
                City.Lane(0.5f, 4f, 0.8f, false),
                City.Lane(-0.5f, 3f, 0.85f, true),
                City.Lane(-1.5f, 2f, 0.9f, true),
                City.Lane(-2.5f, 1f, 0.95f, true),
                City.Lane(-3.5f, 0f, 1f, false),
            };
            City.Build(env, Environments.Japan, lanes, 2);

            env.carPrefabs = new[]
            {
                City.CarPrefab("Toyota", CarType.Toyota, 3.5f),
                City.CarPrefab("Nissan", CarType.Nissan, 3f, 1.5f),
            };
            env.carsNeeded = 4;
            env.carsDistance = 25f;
            env.simelateousCars = 2;

            env.obstacles = new[]
            {
                City.Obstacle("Vending Machine", root.transform),
                City.Obstacle("Cone", root.transform, 0.3f),
                City.Obstacle("Bicycle", root.transform),
            };
            env.obstaclesDistance = 20f;

            env.people = new NPC[]
            {
                City.PasserBy("Salaryman", NPCType.Mard1J, root.transform),
                City.PasserBy("Girl", NPCType.DokhtareJavoonJ, root.transform),
                City.PasserBy("Kid", NPCType.BacheJ, root.transform),
            };
            env.peopleDistance = 30f;
            env.hitchhikers = new[] { City.Hitchhiker("Hitchhiker", NPCType.PesareJavanJ, root.transform) };
            env.hitchhikerChance = 0.2f;

            env.moveDistance = 200f;
            env.moveChance = 0.3f;
            env.coinsDistance = 15f;
        }
    }
}
