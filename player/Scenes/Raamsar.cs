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
            LaneSpecification[] lanes =
            {
                City.Lane(0.5f, 4f, 0.8f, false),
                City.Lane(-0.5f, 3f, 0.85f, true),
                City.Lane(-1.5f, 2f, 0.9f, true),
                City.Lane(-2.5f, 1f, 0.95f, true),
                City.Lane(-3.5f, 0f, 1f, false),
            };
            City.Build(env, Environments.Raamsar, lanes, 2);

            env.carPrefabs = new[]
            {
                City.CarPrefab("Pride", CarType.Pride, 3f),
                City.CarPrefab("Peugeot 405", CarType.Peugeot405, 3.5f),
            };
            env.carsNeeded = 4;
            env.carsDistance = 25f;
            env.simelateousCars = 2;

            env.obstacles = new[]
            {
                City.Obstacle("Fruit Stand", root.transform),
                City.Obstacle("Barrier", root.transform),
                City.Obstacle("Boat", root.transform, 1f),
            };
            env.obstaclesDistance = 20f;

            env.people = new NPC[]
            {
                City.PasserBy("Fisherman", NPCType.MardShomali, root.transform),
                City.PasserBy("Woman", NPCType.ZanShomali, root.transform),
                City.Thrower("Boy", NPCType.BacheShomali, root.transform),
            };
            env.peopleDistance = 30f;
            env.hitchhikers = new[] { City.Hitchhiker("Hitchhiker", NPCType.PiremardShomali, root.transform) };
            env.hitchhikerChance = 0.2f;

            env.moveDistance = 200f;
            env.moveChance = 0.3f;
            env.coinsDistance = 15f;
        }
    }
}
