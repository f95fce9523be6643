/*
 * Builds the four store section scenes, each through a SceneBuilder method named by its scene.
 * Every builder starts with _Section, which puts the section component and a camera under a root
 * and makes a separate canvas whose View RectTransform comes back through the out parameter. The
 * builder then fills in the references that section needs. Bikes also assembles a colouring panel,
 * and its slot prefab and its sample both go through _ColorSlot. Clothes and the barber shop each
 * get a dresser from Loader.BuildDresser on a "Hero" child, and clothes adds camera framings.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The store's section scenes, loaded into the "Store" scene: "1-Bikes" (the bike model, its
    /// technical board and colours), "2-Clothes" and "3-BarberShop" (a hero wearing the selected
    /// clothes, with the camera framings) and "4-Extra".
    /// </summary>
    static class StoreSectionScenes
    {
        [SceneBuilder("1-Bikes")]
        static void BuildBikes()
        {
            // view is the canvas child that both the technical board and the colouring panel are
            // placed under, while the bike parent goes under the section's own root.
            BikesSection bikes = _Section<BikesSection>("1-Bikes", StoreSections.Bikes, out RectTransform view);
            bikes.bikeParentTransform = Build.Go("Bike Parent", bikes.transform).transform;
            bikes.infoBoard = Build.Ui<TechnicalInfoBoard>("Technical Info", view);

            ColoringPanel colors = Build.Ui<ColoringPanel>("Coloring", view);
            colors.myGameObject = Store.Own(colors.myGameObject, colors.gameObject);
            // The slot for the prefab is built with a null parent, unlike the sample that follows,
            // which goes into the panel's content transform.
            colors.colorSlotPrefab = Store.Own(colors.colorSlotPrefab, Build.Prefab(_ColorSlot("Color", null).gameObject));
            colors.sample = _ColorSlot("Color", colors.contentTransform);
            bikes.coloringPanel = colors;
        }

        [SceneBuilder("2-Clothes")]
        static void BuildClothes()
        {
            ClothesSection clothes = _Section<ClothesSection>("2-Clothes", StoreSections.Clothes, out RectTransform view);
            clothes.dresser = Loader.BuildDresser(Build.Go("Hero", clothes.transform));
            // The animations sit on the camera that _Section made and are given that same camera
            // and its transform.
            CameraAnimations animations = clothes.cam.gameObject.AddComponent<CameraAnimations>();
            animations.camera = clothes.cam;
            animations.cameraTransform = clothes.cam.transform;
            clothes.cameraAnimations = animations;
            // All four framings keep z at -10. Shirt, pants and shoes narrow the size from 3 to
            // 1.5, 1.5 and 1, and move y down the body from 1.5 to 0.8 to 0.2.
            clothes.normalState = new CameraState { name = "Normal", position = new Vector3(0f, 1f, -10f), size = 3f };
            clothes.shirtState = new CameraState { name = "Shirt", position = new Vector3(0f, 1.5f, -10f), size = 1.5f };
            clothes.pantsState = new CameraState { name = "Pants", position = new Vector3(0f, 0.8f, -10f), size = 1.5f };
            clothes.shoesState = new CameraState { name = "Shoes", position = new Vector3(0f, 0.2f, -10f), size = 1f };
            clothes.previewButtonAnimator = Build.Go("Preview Button", view).AddComponent<Animator>();
        }

        [SceneBuilder("3-BarberShop")]
        static void BuildBarberShop()
        {
            BarberShopSection barber = _Section<BarberShopSection>("3-BarberShop", StoreSections.Barbershop, out RectTransform view);
            barber.dresser = Loader.BuildDresser(Build.Go("Hero", barber.transform));
            // The Animator goes on the dresser's own game object.
            barber.characterAnimator = barber.dresser.gameObject.AddComponent<Animator>();
        }

        [SceneBuilder("4-Extra")]
        static void BuildExtra()
        {
            // Extra needs only the common setup, so the returned section and the view are not
            // used.
            _Section<ExtraSection>("4-Extra", StoreSections.Extra, out RectTransform view);
        }

        /// <summary>
        /// A section's root holding the section and its camera, and the section scene's canvas
        /// whose view the section moves into the store's content.
        /// </summary>
        static T _Section<T>(string name, StoreSections section, out RectTransform view) where T : StoreSectionBase
        {
            GameObject root = Build.Go(name);
            T t = root.AddComponent<T>();
            t.section = section;
            t.rootGameObject = root;
            t.cam = Build.Go("Camera", root.transform).AddComponent<Camera>();
            // The canvas is not parented to the root, so the section and its view live under two
            // separate objects.
            GameObject canvas = Build.Go(name + " Canvas");
            canvas.AddComponent<RectTransform>();
            view = Build.Go("View", canvas.transform).AddComponent<RectTransform>();
            // rectTransform points at the View child, not at the canvas itself.
            t.rectTransform = view;
            return t;
        }

        static ColorSlot _ColorSlot(string name, Transform parent)
        {
            ColorSlot slot = Build.Ui<ColorSlot>(name, parent);
            // Both fields pass their current value and the slot's own object to Store.Own, in the
            // same way as the colouring panel's myGameObject.
            slot.myGameObject = Store.Own(slot.myGameObject, slot.gameObject);
            // The cast throws if the slot's transform is not a RectTransform.
            slot.myTransform = Store.Own(slot.myTransform, (RectTransform)slot.transform);
            Store.Label(slot.lockOverlay, "Locked");
            Store.Label(slot.selectedOverlay, "Selected");
            return slot;
        }
    }
}
