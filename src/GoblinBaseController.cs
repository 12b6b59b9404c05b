using UnityEngine;

namespace game
{
    /// <summary>
    /// The goblins' base; freedom_price is what freeing it costs.
    /// </summary>
    public class GoblinBaseController : MonoBehaviour
    {
        public float freedom_price;
    }
}
