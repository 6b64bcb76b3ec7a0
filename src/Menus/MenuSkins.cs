/*
 * Back button of the skins panel: it hides the panel and restores the start panel and high score
 * display.
 */
using UnityEngine;
namespace Menus {
    public class MenuSkins:MonoBehaviour {
        [SerializeField] Menu menu = null;
        public void Volver() {
            menu.SkinsP.SetActive(false);
            menu.StartP.SetActive(true);
            menu.HighScore.gameObject.transform.parent.gameObject.SetActive(true);
        }
    }
}
