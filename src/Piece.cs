using UnityEngine;

public class Piece : MonoBehaviour {

	// needed for hashtable
	public int id;
	static int idPointer = 0;
	
	public PieceType type;
	public bool destroyed;
	public bool matchable;
	
	public Vector3 direction;
	

	// Use this for initialization
	protected virtual void Awake () {
		id = idPointer;
		idPointer++;
	}
	
	protected virtual void Start () {
	}
	
	// Update is called once per frame
	protected virtual void Update () {

	}
	
	
	public virtual void destroy() {
		Destroy(gameObject);
		destroyed = true;
	}

	//overrride so this works correctly with the hashmap
    public override bool Equals(System.Object obj)
    {
        // If parameter is null return false.
        if (obj == null)
        {
            return false;
        }

        if(ReferenceEquals(this, obj)) {
			return true;
		}
		
		if(obj.GetType() != typeof(Piece)) {
			return false;
		}
		
		Piece p = (Piece) obj;
		
		return id == p.id && type == p.type;
    }

    public override int GetHashCode()
    {
 		return (id.GetHashCode()) ^ type.GetHashCode();
    }
}
