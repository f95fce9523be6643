using UnityEngine;

namespace Player
{
    /// <summary>
    /// The "Tehran" scene, loaded over the gameplay: a street of three lanes between two
    /// sidewalks, with its cars, obstacles, people and a hitchhiker.
    /// </summary>
    static class Tehran
    {
        [SceneBuilder("Tehran")]
        static void Build()
        {
            GameObject root = Player.Build.Go("Tehran");
            TehranEnvironment env = Player.Build.Add<TehranEnvironment>(root);
            LaneSpecification[] lanes =
            {
                City.Lane(0.5f, 4f, 0.8f, false),
                City.Lane(-0.5f, 3f, 0.85f, true),
                City.Lane(-1.5f, 2f, 0.9f, true),
                City.Lane(-2.5f, 1f, 0.95f, true),
                City.Lane(-3.5f, 0f, 1f, false),
            };
            City.Build(env, Environments.Tehran, lanes, 2);

            env.carPrefabs = new[]
            {
                City.CarPrefab("Peykan", CarType.Peykan, 3f),
                City.CarPrefab("Pride", CarType.Pride, 3.5f),
                City.CarPrefab("Minibus", CarType.Minibus, 2.5f, 2f),
            };
            env.carsNeeded = 4;
            env.carsDistance = 25f;
            env.simelateousCars = 2;

            env.obstacles = new[]
            {
                City.Obstacle("Barrier", root.transform),
                City.Obstacle("Trash Can", root.transform, 0.3f),
                City.Obstacle("Pothole", root.transform),
            };
            env.obstaclesDistance = 20f;

            env.people = new NPC[]
            {
                City.PasserBy("Man", NPCType.MardTehrani, root.transform),
                City.PasserBy("Woman", NPCType.ZanTehrani, root.transform),
                City.Thrower("Tough Guy", NPCType.JahelTehrani, root.transform),
                City.Dog("Dog", root.transform),
            };
            env.peopleDistance = 30f;
            env.hitchhikers = new[] { City.Hitchhiker("Hitchhiker", NPCType.PiremardTehrani, root.transform) };
            env.hitchhikerChance = 0.1f;

            env.moveDistance = 200f;
            env.moveChance = 0.3f;
            env.coinsDistance = 15f;
        }
    }
}
