/*
 * Rotating pickup in the world: it gives itself a small trigger sphere, and when a collider on the
 * Hero layer enters, it adds its key to the DF_HeroInventory on the object named Hero. It then
 * swaps the idle effect for a pickup effect, rises, and destroys itself and that effect once above
 * y 10.
 */
using UnityEngine;

public class DF_ItemShow : MonoBehaviour 
{
    /// <summary>
    /// Set on pickup; switches Update from spinning in place to rising.
    /// </summary>
    bool m_bHeroGet = false;
    public int MyKey;

    public GameObject MyEff;
    public GameObject MyEff2;
	// Use this for initialization
	void Start () 
    {
        gameObject.AddComponent<SphereCollider>();
        SphereCollider MyCol = gameObject.GetComponent<SphereCollider>();
        MyCol.isTrigger = true;
        MyCol.radius = 0.1f;
        transform.localScale = new Vector3( 1.5f, 1.5f, 1.5f );
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (m_bHeroGet)
        {
            transform.Translate( Vector3.up * Time.deltaTime * 5.0f , Space.World);
            if (transform.position.y > 10.0f)
            {
                Destroy( gameObject );
                Destroy( MyEff );
            }
        }
        else
            transform.Rotate( Vector3.up * Time.deltaTime * 90.0f, Space.World );
	}

    void OnTriggerEnter( Collider Other )
    {
        if ( Other.gameObject.layer == LayerMask.NameToLayer( "Hero" ) )
        {
            Destroy( MyEff );
            m_bHeroGet = true;
            // The category comes from MyKey divided by 10, e.g. 25003 gives 2500 and so Shoes,
            // while the full MyKey is what gets added.
            int iItemType = MyKey / 10;
            string type = string.Empty;
            if ( iItemType < 2000 ) {
                type = "Weapon";
            }
            else if ( iItemType < 3000 ){
                type = "Shoes";
            }
            else {
                type = "Ring";
            }
            GameObject HeroInven = GameObject.Find( "Hero" );
            HeroInven.GetComponent<DF_HeroInventory>().AddItem( type, MyKey );

            // The new effect is stored in MyEff so the destroy in Update removes it along with the
            // pickup.
            MyEff = (GameObject)Instantiate( MyEff2 );
            MyEff.transform.position = transform.position;
        }
    }
}
