/*
 * Bottle item that, while playing, keeps one instance of the ball matrix template at its pose,
 * parented to its own parent, and destroys that instance when play stops.
 */
using UnityEngine;

public class ItemBottleCtrl : ItemGrooveCtrl {
    public Transform m_clsBallMaxtrixTemplate;
    private Transform m_clsBallMaxtrix;
    protected override void ActiveItem(bool bActive)
    {
        base.ActiveItem(bActive);
        if (bActive)
        {
            if (m_clsBallMaxtrix == null)
            {
                m_clsBallMaxtrix = Instantiate(m_clsBallMaxtrixTemplate, transform.position, transform.rotation);
                m_clsBallMaxtrix.parent = transform.parent;
            }
        }else
        {
            if(m_clsBallMaxtrix != null)
            {
                Destroy(m_clsBallMaxtrix.gameObject);
            }
        }
    }

}
