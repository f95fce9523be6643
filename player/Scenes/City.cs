using System;
using System.Reflection;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Helpers that build a city's environment for the normal gameplay: its lanes, camera, hero
    /// prefab, background layers, wheel tracks, move place, road tablet and projectile, and the
    /// cars, obstacles, people and hitchhikers each city lists. A city's builder calls Build, then
    /// fills the lists and distances with the other helpers.
    /// </summary>
    static class City
    {
        /// <summary>
        /// Fills what every normal environment holds: the lanes, a camera, the hero prefab, the
        /// background, wheel tracks, the move place, the road tablet and the projectile; the
        /// cars, obstacles, people and hitchhikers start empty. Sets the spawn settings most
        /// cities share; a city sets its own after the call where they differ.
        /// </summary>
        public static void Build(NormalGameplayEnvironment env, Environments city, LaneSpecification[] lanes, int defaultLane)
        {
            Transform root = env.transform;
            env.environment = city;
            env.lanes = lanes;
            env.DefaultLane = defaultLane;
            env.sideWalkText = "sidewalk";
            env.cameraManager = _Camera(root);
            env.layers = new BackgroundLayer[] { Layer("Buildings", 0.5f, root), Layer("Street", 0f, root) };
            env.wheelTracks = _WheelTracks(root);
            env.heroControllerPrefab = Hero();
            env.carsParentTransform.name = "Cars";
            env.carPrefabs = new GameObject[0];
            env.obstacles = new Obstacle[0];
            env.people = new NPC[0];
            env.hitchhikers = new NPCHitchhiker[0];
            env.carsNeeded = 4;
            env.carsDistance = 25f;
            env.simelateousCars = 2;
            env.obstaclesDistance = 20f;
            env.peopleDistance = 30f;
            env.hitchhikerChance = 0.2f;
            env.moveDistance = 200f;
            env.moveChance = 0.3f;
            env.coinsDistance = 15f;

            env.movePlace = Item<MovePlace>("Move Place", root);
            env.movePlace.leftX = -1f;
            env.movePlace.rightX = 1f;
            env.movePlace.sprites = new[] { Own<SpriteRenderer>(Player.Build.Go("Arrow 1", env.movePlace.transform)), Own<SpriteRenderer>(Player.Build.Go("Arrow 2", env.movePlace.transform)) };
            env.movePlace.offAlpha = 0.3f;
            env.movePlace.onAlpha = 1f;
            env.movePlace.delay = 0.2f;

            env.roadTablet = Item<RoadTablet>("Road Tablet", root);
            env.roadTablet.distanceFormat = "{0} km";
            env.roadTablet.noDistanceLeftString = "Near";

            // Thrown by the throwers; it waits off until one throws it.
            env.projectile = Item<Projectile>("Projectile", root);
            env.projectile.Text = "Tomato";
            env.projectile.leftX = -0.3f;
            env.projectile.rightX = 0.3f;
            env.projectile.speed = 2f;
            env.projectile.gameObject.SetActive(false);
        }

        /// <summary>The standard street: a sidewalk, three street lanes and a sidewalk, far to near.</summary>
        public static LaneSpecification[] StreetLanes()
        {
            return new[]
            {
                Lane(0.5f, 4f, 0.8f, false),
                Lane(-0.5f, 3f, 0.85f, true),
                Lane(-1.5f, 2f, 0.9f, true),
                Lane(-2.5f, 1f, 0.95f, true),
                Lane(-3.5f, 0f, 1f, false),
            };
        }

        /// <summary>A lane; 0 is the furthest from the viewer, each next one nearer and larger.</summary>
        public static LaneSpecification Lane(float y, float z, float scale, bool isStreetLane, bool isReverseLane = false)
        {
            return new LaneSpecification { y = y, z = z, scale = scale, isStreetLane = isStreetLane, isReverseLane = isReverseLane };
        }

        /// <summary>Adds T to go as Build.Add does, with its myGameObject and myTransform set to go itself, as the editor's Reset sets them.</summary>
        public static T Own<T>(GameObject go) where T : Component
        {
            T component = Player.Build.Add<T>(go);
            for (Type t = typeof(T); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
            {
                foreach (string name in new[] { "myGameObject", "myTransform" })
                {
                    FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                    object self = name == "myGameObject" ? go : go.transform;
                    if (field != null && field.FieldType.IsInstanceOfType(self))
                    {
                        _Unplace(field.GetValue(component));
                        field.SetValue(component, self);
                    }
                }
            }
            return component;
        }

        // Drops the placeholder child Build.Add made for a field.
        static void _Unplace(object placeholder)
        {
            GameObject go = placeholder is Component c ? c.gameObject : placeholder as GameObject;
            if (go != null)
            {
                UnityEngine.Object.DestroyImmediate(go);
            }
        }

        /// <summary>A new object under parent holding T, its own myGameObject and myTransform.</summary>
        public static T Item<T>(string name, Transform parent) where T : Component
        {
            return Own<T>(Player.Build.Go(name, parent));
        }

        /// <summary>A UI object (with a RectTransform) under parent holding T, its own myGameObject and myTransform.</summary>
        public static T UiItem<T>(string name, Transform parent) where T : Component
        {
            GameObject go = Player.Build.Go(name, parent);
            go.AddComponent<RectTransform>();
            return Own<T>(go);
        }

        /// <summary>Blank clips, as many as asked, each lasting length seconds.</summary>
        public static AudioClip[] Clips(string name, int count = 1, float length = 1f)
        {
            var clips = new AudioClip[count];
            for (int i = 0; i < count; i++)
            {
                clips[i] = new AudioClip(name + " " + (i + 1), length);
            }
            return clips;
        }

        /// <summary>A car prefab: the car with its lane manager and two tyres.</summary>
        public static GameObject CarPrefab(string name, CarType type, float speed, float halfLength = 1.2f)
        {
            GameObject go = Player.Build.Go(name);
            Car car = Own<Car>(go);
            car.carType = type;
            car.Text = name;
            car.speed = speed;
            car.rushSpeed = speed * 2.5f;
            car.leftX = -halfLength;
            car.rightX = halfLength;
            car.deactivateFrontMargin = 20f;
            car.tyreTransforms = new[] { Player.Build.Go("Rear Tyre", go.transform).transform, Player.Build.Go("Front Tyre", go.transform).transform };
            car.tyreSprites = new[] { car.tyreTransforms[0].gameObject.AddComponent<SpriteRenderer>(), car.tyreTransforms[1].gameObject.AddComponent<SpriteRenderer>() };
            car.laneManager = go.AddComponent<ObjectLaneManager>();
            car.laneManager.car = car;
            car.laneManager.laneChangeDuration = 0.5f;
            Loader.Label(name, go.transform);
            return Player.Build.Prefab(go);
        }

        /// <summary>An obstacle filling its lane, named by text.</summary>
        public static Obstacle Obstacle(string text, Transform parent, float halfLength = 0.5f)
        {
            Obstacle obstacle = Item<Obstacle>(text, parent);
            obstacle.Text = text;
            obstacle.leftX = -halfLength;
            obstacle.rightX = halfLength;
            Loader.Label(text, obstacle.transform);
            return obstacle;
        }

        /// <summary>A person walking along, who freaks out and curses when scared.</summary>
        public static NPCPasserBy PasserBy(string name, NPCType type, Transform parent)
        {
            return _Person<NPCPasserBy>(name, type, parent);
        }

        /// <summary>A person who, scared, curses and then throws the environment's projectile after the hero.</summary>
        public static NPCThrower Thrower(string name, NPCType type, Transform parent)
        {
            NPCThrower thrower = _Person<NPCThrower>(name, type, parent);
            thrower.delayBeforeThrow = 0.5f;
            thrower.projectileSprite = new Sprite { name = "Tomato" };
            thrower.projectileThumbnail = new Sprite { name = "Tomato Thumbnail" };
            return thrower;
        }

        /// <summary>A dog that, scared, chases the hero across lanes and brings him down if it catches up.</summary>
        public static DogChaser Dog(string name, Transform parent)
        {
            DogChaser dog = Item<DogChaser>(name, parent);
            dog.type = NPCType.Sag;
            dog.leftX = -0.4f;
            dog.rightX = 0.4f;
            dog.speed = 1f;
            dog.chasingSpeed = 8f;
            dog.hitDistance = 0.5f;
            dog.delayAfterFreakOut = 1.4f;
            dog.deactivateDistance = 6f;
            dog.curseClips = Clips("Bark");
            dog.revengeClips = Clips("Growl");
            dog.laneManager = dog.gameObject.AddComponent<ObjectLaneManager>();
            dog.laneManager.car = dog;
            dog.laneManager.laneChangeDuration = 0.3f;
            dog.Thumbnail = new Sprite { name = "Dog Thumbnail" };
            return dog;
        }

        /// <summary>A person by the road waiting for a ride, with the passenger who gets on the bike.</summary>
        public static NPCHitchhiker Hitchhiker(string name, NPCType type, Transform parent)
        {
            NPCHitchhiker hitchhiker = Item<NPCHitchhiker>(name, parent);
            hitchhiker.type = type;
            hitchhiker.leftX = -0.4f;
            hitchhiker.rightX = 0.4f;
            hitchhiker.companion = Item<Companion>("Passenger", hitchhiker.transform);
            // Set as the editor leaves it: HopOn takes the parent it had then.
            hitchhiker.companion.defaultParent = null;
            hitchhiker.companion.positionOffset = new Vector3(-0.3f, 0.4f, 0f);
            hitchhiker.companion.hopOnDialogues = Clips("Hop On");
            hitchhiker.companion.nearmissDialogues = Clips("Near Miss");
            hitchhiker.companion.crashDialogues = Clips("Crash");
            hitchhiker.companion.takeOffDialogues = Clips("Take Off");
            return hitchhiker;
        }

        /// <summary>A background layer of three equal pieces in a row, moving by moveAmount of the camera's move.</summary>
        public static BackgroundLayer Layer(string name, float moveAmount, Transform parent)
        {
            BackgroundEqualLayer layer = Item<BackgroundEqualLayer>(name, parent);
            layer.moveAmount = moveAmount;
            layer.items = new Transform[3];
            for (int i = 0; i < layer.items.Length; i++)
            {
                layer.items[i] = Player.Build.Go(name + " " + (i + 1), layer.transform).transform;
                layer.items[i].localPosition = new Vector3(i * 20f, 0f, 10f);
            }
            return layer;
        }

        /// <summary>
        /// The hero prefab: the controller, its lane manager carrying the rider (head and the
        /// body the player's clothes go on), its sounds and lines; the bike is the player's own,
        /// set on it by the gameplay.
        /// </summary>
        public static NormalHeroController Hero()
        {
            GameObject go = Player.Build.Go("Hero");
            NormalHeroController hero = Own<NormalHeroController>(go);
            hero.normalSpeed = 6f;
            hero.wheelieSpeed = 8f;
            hero.nearMissArea = 3f;
            hero.addingSpeed = 0.05f;
            hero.maxAdditionalSpeed = 3f;
            hero.wheelieAddingSpeed = 1f;
            hero.wheelieSwitchLaneAddingSpeed = 0.5f;
            hero.maxWheelieAdditionalSpeed = 2f;
            hero.brakeSound.clip = new AudioClip("Brake", 1f);
            hero.apologyClips = Clips("Sorry");
            hero.apaologyToAnimalsClip = Clips("Sorry Doggy");
            hero.crashClips = Clips("Ouch");
            hero.moveClips = Clips("Yeah");
            hero.nearMissClips = Clips("Close One");
            hero.startClips = Clips("Let's Go");
            hero.dropOffCompanionClips = Clips("Bye");
            hero.minibusClips = Clips("Minibus");
            hero.nissanClips = Clips("Nissan");
            hero.peykanClips = Clips("Peykan");
            hero.vanneteClips = Clips("Van");
            hero.othersClips = Clips("Car");

            hero.laneManager = Item<HeroLaneManager>("Lane Manager", go.transform);
            var curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
            hero.laneManager.moveCurve = curve;
            hero.laneManager.scaleCurve = curve;
            hero.laneManager.scaleCurveDown = curve;
            hero.laneManager.laneChangeDuration = 0.3f;
            hero.laneManager.correctionDuration = 0.1f;

            hero.bikeRider = Loader.BuildRider(hero.laneManager.transform);
            hero.heroDresser = hero.bikeRider.GetComponent<HeroDresser>();
            return Player.Build.Prefab(go).GetComponent<NormalHeroController>();
        }

        static T _Person<T>(string name, NPCType type, Transform parent) where T : NPCPasserBy
        {
            T person = Item<T>(name, parent);
            person.type = type;
            person.leftX = -0.4f;
            person.rightX = 0.4f;
            person.speed = 1f;
            person.curseClips = Clips("Curse");
            return person;
        }

        // The camera holder follows the hero; the orthographic camera 10 units in front of the scene.
        static CameraManager _Camera(Transform parent)
        {
            GameObject holder = Player.Build.Go("Camera Holder", parent);
            CameraManager manager = Player.Build.Add<CameraManager>(holder);
            manager.parentTransform = holder.transform;
            GameObject cam = Player.Build.Go("Main Camera", holder.transform);
            cam.transform.localPosition = new Vector3(0f, 0f, -10f);
            manager.cameraInfo = Player.Build.Add<CameraInfo>(cam);
            manager.cameraInfo.cam = cam.AddComponent<Camera>();
            manager.cameraInfo.cam.orthographicSize = 5f;
            manager.cameraInfo.cameraTransform = cam.transform;
            return manager;
        }

        static WheelTracks _WheelTracks(Transform parent)
        {
            WheelTracks tracks = Player.Build.Add<WheelTracks>(Player.Build.Go("Wheel Tracks", parent));
            tracks.poolTransform = tracks.transform;
            tracks.sample = Player.Build.Go("Track", tracks.transform).transform;
            tracks.prefab = Player.Build.Prefab(Player.Build.Go("Track"));
            tracks.count = 10;
            return tracks;
        }
    }
}
