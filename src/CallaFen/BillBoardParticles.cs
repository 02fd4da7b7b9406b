/*
 * Turns the object each time a camera is about to render it, so it faces along that camera's view
 * axis, in the editor as well as in play.
 */
using UnityEngine;

namespace CallaFen
{
    [ExecuteInEditMode]
    public class BillBoardParticles : MonoBehaviour
    {
        public bool bTurnOver;
        void OnWillRenderObject()
        {
            if (Camera.current)
            {
                if (bTurnOver) transform.forward = Camera.current.transform.forward;
                else transform.forward = -Camera.current.transform.forward;
            }
        }
    }
}
