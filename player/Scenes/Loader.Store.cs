/*
 * Fills StoreDB with the store's items and builds each item's prefab in code. Hairs, mustaches,
 * shirts, pants and shoes get three items each, bikes one per _bikePrices entry, and horns three.
 * _Item gives every entry its name, price, prefab, a sprite of the same name and empty offer
 * arrays. Clothes, hair and mustache prefabs get one sprite piece per body part through _Piece.
 * BuildDresser and BuildRider are public and make the HeroDresser holding those body parts. The
 * bike at index SirenBike is built as a SirenAlarmBike and flagged as having a siren.
 */
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The Loader scene's store data (StoreDB): a few items in each category, the first of each
    /// free and the default, and their prefabs: clothes whose pieces go on a HeroDresser's body
    /// parts, 17 bikes (the fifth a SirenAlarmBike), bike colours, horns; and the rider and
    /// dresser the hero and the store's sections wear them on.
    /// </summary>
    static partial class Loader
    {
        /// <summary>The body part names, in BodyParts order, that HeroDresser collects.</summary>
        static readonly string[] _bodyPartNames = { "basan", "kamar", "bazo-b", "saed-b", "bazo-f", "saed-f", "ran-b", "sagh-b", "kafpa-b", "ran-f", "sagh-f", "kafpa-f", "mo" };

        /// <summary>
        /// One price per bike, so this array's length (17) sets how many bikes FillStore makes, and
        /// index 0 is free.
        /// </summary>
        static readonly int[] _bikePrices = { 0, 1000, 2500, 4000, 6000, 8000, 10000, 12500, 15000, 18000, 21000, 25000, 30000, 35000, 40000, 50000, 60000 };

        /// <summary>
        /// This is an index into the bike list, so it is the fifth bike.
        /// </summary>
        const int SirenBike = 4;

        static partial void FillStore(StoreDB db)
        {
            // The first entry of each category costs 0. Shaved and No mustache are items with a
            // null prefab.
            db.hairs = new[]
            {
                _Item<StoreItemStruct>("Short hair", 0, _Hair("Short hair")),
                _Item<StoreItemStruct>("Shaved", 0, null),
                _Item<StoreItemStruct>("Long hair", 1200, _Hair("Long hair")),
            };
            db.mustaches = new[]
            {
                _Item<StoreItemStruct>("No mustache", 0, null),
                _Item<StoreItemStruct>("Thin mustache", 300, _Mustache("Thin mustache")),
                _Item<StoreItemStruct>("Thick mustache", 1500, _Mustache("Thick mustache")),
            };
            db.shirts = new[]
            {
                _Item<StoreItemStruct>("White shirt", 0, _Clothes<Shirt>("White shirt")),
                _Item<StoreItemStruct>("Red shirt", 500, _Clothes<Shirt>("Red shirt")),
                _Item<StoreItemStruct>("Leather jacket", 5000, _Clothes<Shirt>("Leather jacket")),
            };
            db.pants = new[]
            {
                _Item<StoreItemStruct>("Jeans", 0, _Clothes<Pants>("Jeans")),
                _Item<StoreItemStruct>("Black pants", 400, _Clothes<Pants>("Black pants")),
                _Item<StoreItemStruct>("Cargo pants", 3000, _Clothes<Pants>("Cargo pants")),
            };
            db.shoes = new[]
            {
                _Item<StoreItemStruct>("Sneakers", 0, _Clothes<Shoes>("Sneakers")),
                _Item<StoreItemStruct>("Boots", 600, _Clothes<Shoes>("Boots")),
                _Item<StoreItemStruct>("Golden shoes", 8000, _Clothes<Shoes>("Golden shoes")),
            };
            db.bikes = new BikeItemSrtuct[_bikePrices.Length];
            for (int i = 0; i < db.bikes.Length; i++)
            {
                // Names count from 1, so index 0 is "Bike 1", and index 4 becomes "Police bike"
                // instead of "Bike 5".
                string name = i == SirenBike ? "Police bike" : "Bike " + (i + 1);
                BikeItemSrtuct bike = _Item<BikeItemSrtuct>(name, _bikePrices[i], _Bike(name, i == SirenBike));
                // The flag uses the same test as the component choice in _Bike, so the two stay in
                // step.
                bike.hasSirenAlarm = i == SirenBike;
                if (bike.hasSirenAlarm)
                {
                    bike.extraDescription = "The horn button turns its siren on.";
                }
                // Stats rise with the index while consumeRate falls. Bike 0 has speed 40,
                // acceleration 35, brakePower 30, technical 30 and consumeRate 60. Bike 16 has 88,
                // 83, 94, 78 and 28.
                bike.bikeInfo = new BikeInfo { speed = 40 + 3 * i, acceleration = 35 + 3 * i, brakePower = 30 + 4 * i, technical = 30 + 3 * i, consumeRate = 60 - 2 * i };
                // Each bike gets its own four colours with new materials: the original is free and
                // the rest cost 300, 600 and 1000. Index 0 must stay the original, since the loop
                // below applies it.
                bike.colors = new[] { _Color("Original", 0, new Color(1f, 1f, 1f)), _Color("Red", 300, new Color(1f, 0f, 0f)), _Color("Blue", 600, new Color(0f, 0f, 1f)), _Color("Black", 1000, new Color(0f, 0f, 0f)) };
                // The bike's own material is its original colour.
                foreach (Renderer renderer in bike.prefab.GetComponentsInChildren<Renderer>())
                {
                    renderer.sharedMaterial = bike.colors[0].material;
                }
                db.bikes[i] = bike;
            }
            db.horns = new[]
            {
                _Item<StoreItemStruct>("Normal horn", 0, _Horn("horn-normal")),
                _Item<StoreItemStruct>("Truck horn", 700, _Horn("horn-truck")),
                _Item<StoreItemStruct>("Melody horn", 2000, _Horn("horn-melody")),
            };
            // Seven zeros, one per category filled above (hairs, mustaches, shirts, pants, shoes,
            // bikes, horns), each pointing at its category's first entry.
            db.defaultItems = new int[7];
            // _Horn always adds an AudioSource, so GetComponent finds one on the first horn's
            // prefab.
            db.SelectedHorn = db.horns[0].prefab.GetComponent<AudioSource>().clip;
        }

        /// <summary>
        /// The new() constraint lets this make BikeItemSrtuct as well as the base type. Offers
        /// start as empty arrays, not null, and extraDescription starts empty.
        /// </summary>
        static T _Item<T>(string name, int price, GameObject prefab) where T : StoreItemStruct, new()
        {
            var item = new T { name = name, price = price, prefab = prefab, extraDescription = "" };
            item.sprite = new Sprite { name = name };
            item.offerTitle = new string[0];
            item.offerDesc = new string[0];
            return item;
        }

        static ColorStruct _Color(string name, int price, Color color)
        {
            // The material is only named after the colour. The color value itself is kept on the
            // struct, not put on the material.
            return new ColorStruct { name = name, price = price, color = color, material = new Material { name = name } };
        }

        /// <summary>A HeroDresser on go holding its 13 body parts, children named as HeroDresser collects them.</summary>
        public static HeroDresser BuildDresser(GameObject go)
        {
            // Children are made in _bodyPartNames order, so bodyPartTransforms[(int)part] finds a
            // part only while BodyParts keeps that order.
            HeroDresser dresser = go.AddComponent<HeroDresser>();
            dresser.myTransform = go.transform;
            dresser.bodyPartTransforms = new Transform[_bodyPartNames.Length];
            for (int i = 0; i < _bodyPartNames.Length; i++)
            {
                dresser.bodyPartTransforms[i] = Build.Go(_bodyPartNames[i], go.transform).transform;
            }
            return dresser;
        }

        /// <summary>A rider (BikeRider, its animator and head) carrying a HeroDresser, under parent.</summary>
        public static BikeRider BuildRider(Transform parent)
        {
            GameObject go = Build.Go("Rider", parent);
            BikeRider rider = go.AddComponent<BikeRider>();
            rider.myTransform = go.transform;
            rider.myAnimator = go.AddComponent<Animator>();
            // The head is looked up by BodyParts.Head in the dresser's array, so it depends on the
            // same name order.
            rider.headTransform = BuildDresser(go).bodyPartTransforms[(int)BodyParts.Head];
            return rider;
        }

        /// <summary>
        /// A bike model: its animator, body and wheels (renderers) and a plate showing its name. The
        /// rider is the hero's (BuildRider), with an animator of its own that BikeRider keeps in step.
        /// </summary>
        static GameObject _Bike(string name, bool siren)
        {
            GameObject go = Build.Go(name);
            // The siren flag picks the component type here, and the cast further down relies on
            // it.
            Bike bike = siren ? go.AddComponent<SirenAlarmBike>() : go.AddComponent<Bike>();
            bike.myTransform = go.transform;
            bike.myAnimator = go.AddComponent<Animator>();
            Build.Go("badane", go.transform).AddComponent<MeshRenderer>();
            bike.rearWheelTransform = Build.Go("charkh aghab", go.transform).transform;
            bike.rearWheelTransform.gameObject.AddComponent<MeshRenderer>();
            // The wheels sit 0.6 either side of the bike's origin along x, the rear one at -0.6.
            bike.rearWheelTransform.localPosition = new Vector3(-0.6f, 0, 0);
            bike.frontWheelTransform = Build.Go("charkh jolo", go.transform).transform;
            bike.frontWheelTransform.gameObject.AddComponent<MeshRenderer>();
            bike.frontWheelTransform.localPosition = new Vector3(0.6f, 0, 0);
            Build.Go("Plate", go.transform).AddComponent<TextMesh>().text = name;
            if (siren)
            {
                var sirenBike = (SirenAlarmBike)bike;
                sirenBike.sirenAlarmGameObject = Build.Go("Siren", go.transform);
                sirenBike.sirenAudio = sirenBike.sirenAlarmGameObject.AddComponent<AudioSource>();
                sirenBike.sirenAudio.clip = new AudioClip("siren", 2f);
            }
            // Build.Prefab is called only after every child and component is in place, and its
            // result is what the store item holds.
            return Build.Prefab(go);
        }

        /// <summary>Shirt, pants or shoes: a piece with its sprite for each body part the type dresses, the first showing the name.</summary>
        static GameObject _Clothes<T>(string name) where T : Clothes
        {
            GameObject go = Build.Go(name);
            T clothes = go.AddComponent<T>();
            clothes.myTransform = go.transform;
            // Pattern matching on the added component picks which pieces to make. A Clothes type
            // other than these three gets no pieces.
            if (clothes is Shirt shirt)
            {
                // In each branch only the first piece passes true, so the name text appears once
                // per prefab.
                shirt.weistStructure = _Piece(go, BodyParts.Weist, true);
                shirt.armBackStructure = _Piece(go, BodyParts.ArmBack);
                shirt.handBackStructure = _Piece(go, BodyParts.HandBack);
                shirt.armFrontStructure = _Piece(go, BodyParts.ArmFront);
                shirt.handFrontStructure = _Piece(go, BodyParts.HandFront);
            }
            else if (clothes is Pants pants)
            {
                pants.buttocksStructure = _Piece(go, BodyParts.Buttocks, true);
                pants.legBackStructure = _Piece(go, BodyParts.LegBack);
                pants.shankBackStructure = _Piece(go, BodyParts.ShankBack);
                pants.legFrontStructure = _Piece(go, BodyParts.LegFront);
                pants.shankFrontStructure = _Piece(go, BodyParts.ShankFront);
            }
            else if (clothes is Shoes shoes)
            {
                shoes.shoeFrontStructure = _Piece(go, BodyParts.FootFront, true);
                shoes.shoeBackStructure = _Piece(go, BodyParts.FootBack);
            }
            return Build.Prefab(go);
        }

        static GameObject _Hair(string name)
        {
            GameObject go = Build.Go(name);
            Hair hair = go.AddComponent<Hair>();
            hair.myTransform = go.transform;
            hair.hairStructure = _Piece(go, BodyParts.Head, true);
            // hair.hair is the same transform as the piece made just above.
            hair.hair = hair.hairStructure.transform;
            return Build.Prefab(go);
        }

        static GameObject _Mustache(string name)
        {
            GameObject go = Build.Go(name);
            Mustache mustache = go.AddComponent<Mustache>();
            mustache.myTransform = go.transform;
            mustache.mustacheStructure = _Piece(go, BodyParts.Head, true);
            mustache.mustache = mustache.mustacheStructure.transform;
            return Build.Prefab(go);
        }

        static BodyPartStructure _Piece(GameObject clothes, BodyParts part, bool named = false)
        {
            // Piece names join the item's name and the part, such as "Red shirt ArmBack".
            GameObject go = Build.Go(clothes.name + " " + part, clothes.transform);
            go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = go.name };
            if (named)
            {
                go.AddComponent<TextMesh>().text = clothes.name;
            }
            // Offsets start as none: a zero position and an identity rotation.
            return new BodyPartStructure { transform = go.transform, positionOffset = Vector3.zero, rotationOffset = Quaternion.identity };
        }

        /// <summary>A horn item's prefab: an AudioSource holding the horn's clip.</summary>
        static GameObject _Horn(string clip)
        {
            GameObject go = Build.Go(clip);
            // Each horn's clip is named after the prefab and is 0.6 long; the siren's is 2.
            go.AddComponent<AudioSource>().clip = new AudioClip(clip, 0.6f);
            return Build.Prefab(go);
        }
    }
}
