/*
 * Holds the role rows and fills row i from infos[i], so infos needs at least as many records as
 * there are rows.
 */
using UnityEngine;
using DRAROTEC;


namespace Simulation
{
	public class SimUIGuildMonsterRoles : MonoBehaviour
	{
		public SimUIGuildMonsterRole[] roles {
			get { return _roles; }
		}
		
		public void Setup (SimGuildFormationInfo[] infos)
		{
			for(int i = 0; i < _roles.Length; i++ ) {
				_roles[i].Setup(infos[i]);
			}
		}
		
		public void SetupPvP (SimGuildFormationInfo[] infos)
		{			
			for(int i = 0; i < _roles.Length; i++ ) {
				// Setup runs first so that SetupPvP can replace its limit text with the plain
				// number.
				_roles[i].Setup(infos[i]);
				_roles[i].SetupPvP(infos[i]);
			}
		}
		
		[SerializeField] SimUIGuildMonsterRole[] _roles;
	}
}
