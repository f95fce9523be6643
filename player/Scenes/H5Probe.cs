using System.Linq;
using UnityEngine;

namespace Player
{
    // TEMPORARY debugging probe (h5), removed before hand-back.
    public class H5Probe : MonoBehaviour
    {
        float t;
        public static void Attach(GameObject root)
        {
            if (System.Environment.GetEnvironmentVariable("H5PROBE") != null) root.AddComponent<H5Probe>();
        }
        void Update()
        {
            t += Time.deltaTime;
            if (t < float.Parse(System.Environment.GetEnvironmentVariable("H5PROBE"))) return;
            t = 0;
            var g = NormalGamePlay.Instance;
            if (g == null || g.heroController == null) return;
            var h = g.heroController;
            string s = $"PROBE t={Time.time:0.0} lane={h.Lane} x={h.StartX:0.0}-{h.EndX:0.0} alive={h.IsAlive} move={h.MoveNumber} comp={h.HasCompanion} dist={GameplayUI.Instance.hud.DistanceCovered:0} coins={User.CurrentUser.Coins}";
            foreach (var o in EngineHost.AllGameObjects.SelectMany(x => x.GetComponents<EnvironmentObject>()))
                if (o.gameObject.activeInHierarchy && !(o is Coin)) s += $" | {o.name}:{o.Lane}@{o.myTransform.position.x:0.0}";
            var j = Environment.Instance as JadeShomalEnvironment;
            if (j != null) s += $" | tunnel={j.tunnel.IsActive}";
            Debug.Log(s);
        }
    }
}
