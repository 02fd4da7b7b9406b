using UnityEngine;

namespace MasterStylizedProjectile
{
    public class BulletShooter : MonoBehaviour
    {
        public BulletDatas datas;
        /// <summary>
        /// The selected entry of datas.Effects.
        /// </summary>
        public int Index;
    }
}
