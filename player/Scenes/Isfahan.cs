using UnityEngine;

namespace Player
{
    /// <summary>
    /// The "Isfahan" scene, loaded over the gameplay: a plain environment (no class of its own) of
    /// three street lanes between two sidewalks, with its cars, obstacles, people and a hitchhiker.
    /// </summary>
    static class Isfahan
    {
        [SceneBuilder("Isfahan")]
        static void Build()
        {
            GameObject root = Player.Build.Go("Isfahan");
            NormalGameplayEnvironment env = Player.Build.Add<NormalGameplayEnvironment>(root);
            City.Build(env, Environments.Isfahan, City.StreetLanes(), 2);

            env.carPrefabs = new[]
            {
                City.CarPrefab("Samand", CarType.Samand, 3f),
                City.CarPrefab("Peugeot 206", CarType.Peugeot206, 3.5f),
                City.CarPrefab("Van", CarType.Van, 2.5f, 1.8f),
            };

            env.obstacles = new[]
            {
                City.Obstacle("Barrier", root.transform),
                City.Obstacle("Pothole", root.transform),
                City.Obstacle("Cart", root.transform),
            };
            // The boulevard's wide sidewalks are kept clear: obstacles stand on the street only.
            foreach (Obstacle obstacle in env.obstacles)
            {
                obstacle.canShowInLanes = new[] { false, true, true, true, false };
            }

            env.people = new NPC[]
            {
                City.PasserBy("Villager", NPCType.MardDehati, root.transform),
                City.PasserBy("Village Woman", NPCType.ZanDehati, root.transform),
                City.PasserBy("Hen", NPCType.Morgh, root.transform),
            };
            env.hitchhikers = new[] { City.Hitchhiker("Hitchhiker", NPCType.BacheDehati, root.transform) };
            env.hitchhikerChance = 0.3f;

            env.moveDistance = 100f;
            env.moveChance = 0.5f;
        }
    }
}
