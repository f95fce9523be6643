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
            LaneSpecification[] lanes =
            {
                City.Lane(0.5f, 4f, 0.8f, false),
                City.Lane(-0.5f, 3f, 0.85f, true),
                City.Lane(-1.5f, 2f, 0.9f, true),
                City.Lane(-2.5f, 1f, 0.95f, true),
                City.Lane(-3.5f, 0f, 1f, false),
            };
            City.Build(env, Environments.Isfahan, lanes, 2);

            env.carPrefabs = new[]
            {
                City.CarPrefab("Samand", CarType.Samand, 3f),
                City.CarPrefab("Peugeot 206", CarType.Peugeot206, 3.5f),
                City.CarPrefab("Van", CarType.Van, 2.5f, 1.8f),
            };
            env.carsNeeded = 4;
            env.carsDistance = 25f;
            env.simelateousCars = 2;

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
            env.obstaclesDistance = 20f;

            env.people = new NPC[]
            {
                City.PasserBy("Villager", NPCType.MardDehati, root.transform),
                City.PasserBy("Village Woman", NPCType.ZanDehati, root.transform),
                City.PasserBy("Hen", NPCType.Morgh, root.transform),
            };
            env.peopleDistance = 30f;
            env.hitchhikers = new[] { City.Hitchhiker("Hitchhiker", NPCType.BacheDehati, root.transform) };
            env.hitchhikerChance = 0.3f;

            env.moveDistance = 100f;
            env.moveChance = 0.5f;
            env.coinsDistance = 15f;
        }
    }
}
