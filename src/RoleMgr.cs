/*
 * Holds the one live Role: choosing an id destroys the old role and instantiates the matching
 * Resources prefab; RandomOne picks an owned id different from the current one when possible and
 * saves it.
 */
using UnityEngine;

public class RoleMgr : MonoBehaviour {

	private Role role;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void RandomOne()
	{
			int oldId = UserData.GetCurrentSelectedCharID();				
			int id = UserData.GetRandomCharID();
			// Re-rolls only while more than one character is owned; otherwise a repeat id is
			// accepted.
			while(id == oldId && UserData.GetOwnCharNum() > 1)
			{
					id = UserData.GetRandomCharID();
			}
			UserData.SetCurrentSelectedCharID(id);

			SelectRole (id);
	}
	public  void SelectRole(int id)
	{
		if (role != null) {
			DestroyObject(role.gameObject);
		} 

		// Character ids start at 0 while prefab names start at 1, so id 0 loads Role/Role1.
		GameObject go = GameObject.Instantiate(Resources.Load("Role/Role" + (id + 1))) as GameObject;
		role = go.GetComponent<Role>();
	}

	public Role GetRole()
	{
		return role;
	}
}
