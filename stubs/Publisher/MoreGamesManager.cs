// Stands in for the publisher SDK's more-games screen: Show prints [more games].
using UnityEngine;

namespace VascoGames.MoreGames
{
    public class MoreGamesManager : MonoBehaviour
    {
        public void Show()
        {
            Debug.Log("[more games]");
        }
    }
}
