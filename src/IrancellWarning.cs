/*
 * Its OK button loads the gameplay scene.
 */
using UnityEngine;

public class IrancellWarning : MonoBehaviour {
    public void OKButton_Click() {
        Scene.Load(Scenes.Gameplay);
    }
}
