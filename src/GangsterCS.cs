/*
 * Drives one enemy each frame while gameplay runs. DoPlay picks an animation sub-state for gState
 * and sends playAnimByName, then DoAi picks a behaviour and steers the NavMeshAgent. Static
 * counters shared by every instance cap how many enemies fight, walk randomly or hide, and state
 * changes that take or free a slot adjust the matching has-counter. Sight checks cast from headobj
 * to a shared aim transform. Firing spends clip rounds and switches to Reload, and ReloadComplete
 * refills the clip; ApplyDamage and Killed handle hits, rewards and wave progression.
 */
using UnityEngine;

public class GangsterCS : MonoBehaviour
{
	private float gBlood = 100;
	private float defense = 1;
	private float attackforce = 3;
	/// <summary>
	/// Chance from 0 to 1 that one shot damages the player, compared with Random.value in ShootGun.
	/// </summary>
	private float hitPlayRandom = 0.5f;
	/// <summary>
	/// Length in seconds of the current timed phase, measured from starTime and redrawn each time a
	/// phase starts.
	/// </summary>
	private float TIMELONG = 10.5f;
	/// <summary>
	/// Minimum seconds between two rounds in ShootGun.
	/// </summary>
	private float shootTimeInterval = 0.1f;

	CharacterController cc;	
	public GameObject fireEffect;
	ParticleSystem fireEffectParticleSystem;
	public GangsterStateCS gState;
	public IDLECS gIdle;
	public FIGHTINGCS gFighting;
	DIECS gDie;
	public RELOADCS gReload;
	/// <summary>
	/// Rounds left in the clip; bc is the full size it is refilled to in Start and ReloadComplete.
	/// </summary>
	private float bulletsPerClip = 30;
	private float bc = 30;
	NavMeshAgent man;
	Transform moveTarget;
	Transform hideTarget;
	Transform randomWalkTarget;
	public FINDINGPLAYERCS gFindingPlayer;
	public READYFIGHTCS gReadyFight;
	public HIDECS gHide;
	public RANDOMWALKCS gRandomWalk;
	public GameObject bfObj;
	/// <summary>
	/// Filled by tag only while still null, using the map index current at that moment; later
	/// instances reuse the same arrays.
	/// </summary>
	public static GameObject[] gangsterPoints;
	public static GameObject[] hidePoints;
	private int rewardCoins;
	public static GameObject playerObj;
	private float starTime;
 	private float beginShootTime;
	/// <summary>
	/// Static, so every Start overwrites these values for all instances.
	/// </summary>
	private static float moveFight = 0.3f;
	private static float moveToMoveFight = 0.15f;
	/// <summary>
	/// The caps (fightingGCount and the others) are compared with the has-counters of enemies
	/// holding each slot. DoAi promotes while has is below cap, and ResetGangster zeros the
	/// has-counters.
	/// </summary>
	public static int fightingGCount=0;
	public static int randomWalkGCount=0;
	public static int hideGCount=0;
	public static int hasFightingGCount=0;
	public static int hasRandomWalkGCount=0;
	public static int hasHideGCount=0;
	/// <summary>
	/// Shared aim point looked up by the name "towardto" on first need; all sight tests and turning
	/// use it.
	/// </summary>
	public static Transform towardPlayer; 
	private float DoPlayTime;
	private float DoNavTime;
	private bool bUseMoveTarget = true;
	// Use this for initialization
	void Start ()
	{
		cc=GetComponent<CharacterController>();
		fireEffectParticleSystem = fireEffect.GetComponent<ParticleSystem>();
		bulletsPerClip = bc;
		if(gangsterPoints==null)
		{
			gangsterPoints = GameObject.FindGameObjectsWithTag("GangstersPoint"+GameData.curMapPos);
		}
		if (hidePoints == null) {
			hidePoints = GameObject.FindGameObjectsWithTag ("GangstersHidePoint"+GameData.curMapPos);
		}
		Debug.Log(GameData.curMapPos);
		man = GetComponent<NavMeshAgent> ();
		BfTexture ();

		// Difficulty scaling from terroristsIntelligent, e.g. value 10: defense 0.3-0.1=0.2,
		// moveFight cap 0.3, moveToMoveFight cap 0.6, attackforce 5.5, hitPlayRandom cap 0.35 then
		// a roll in [0.3,0.35].
		int value=(int)GameData.terroristsIntelligent;
		//defense
		float defenseV=0.3f - value * 0.01f;
		if(defenseV<0.2f)
		{
			defenseV=0.2f;
		}
		defense=defenseV;
		//moveFight
		moveFight=value*0.02f+0.1f;
		if(moveFight>0.5f)
		{
			moveFight=0.5f;
		}
		moveFight=Random.Range(0.1f,moveFight);
		moveToMoveFight=value*0.05f+0.1f;
		if(moveToMoveFight >=0.8f)
		{
			moveToMoveFight=0.8f;
		}
		moveToMoveFight=Random.Range(0.1f,moveToMoveFight);
		attackforce=value*0.15f+4;
		if(attackforce>45)
		{
			attackforce=45;
		}
		hitPlayRandom=0.3f+value*0.005f;
		if(hitPlayRandom>0.8f)
		{
			hitPlayRandom=0.8f;
		}
		hitPlayRandom=Random.Range(0.3f,hitPlayRandom);

		// Reward grows as defense shrinks: defense 0.3 gives (int)13.3 = 13 coins. The 0.2 floor
		// keeps it at most about 20.
		rewardCoins=(int)(4/defense);
	}
	
	// Update is called once per frame
	void Update () {

		// Outside gameplay or after game over the agent is halted and no AI or animation runs. The
		// null check covers the agent that Killed destroys.
		if(GameData.gameState!=GameState.GAMEPLAY || Player.bGameOver){
			if(man)
			{
				man.Stop();
			}
			return;
		}

		DoPlay ();
		DoAi ();
	}
	private void DoAi ()
	{
		// Keeps a roaming destination, a random spawn or hide point with even odds. FindingPlayer
		// and the moving fight sub-states steer to it.
		if(!moveTarget)
		{
			GameObject target;
			if(Random.value>0.5f)
			{
				target=gangsterPoints[Random.Range(0,gangsterPoints.Length)];
			}else{
				target=hidePoints[Random.Range(0,hidePoints.Length)];
			}
			if(target)
			{
				moveTarget=target.transform;
			}
		}



		// Because of else-if, only one slot type is considered per frame: fighting first, then
		// random walk, then hide. Only Idle enemies (or ReadyFight ones for fighting) are
		// promoted.
		if (hasFightingGCount < fightingGCount) {
			if(gState==GangsterStateCS.Idle || gState==GangsterStateCS.ReadyFight){
				gState = GangsterStateCS.Fighting;
				hasFightingGCount++;
			}
		} else if (hasRandomWalkGCount < randomWalkGCount) {
			if(gState==GangsterStateCS.Idle){
				gState = GangsterStateCS.RandomWalk;
				hasRandomWalkGCount++;
			}
		} else if (hasHideGCount < hideGCount) {
			if(gState==GangsterStateCS.Idle){
				gState = GangsterStateCS.Hide;
				hasHideGCount++;
			}
		}

		switch (gState) {
		case GangsterStateCS.Idle:
			DoIdleAi ();
			break;
		case GangsterStateCS.Fighting:
			DoFightingAi ();
			break;
		case GangsterStateCS.Hide:
			DoHideAi ();
			break;
		case GangsterStateCS.ReadyFight:
			DoReadyFightAi();
			break;
		case GangsterStateCS.FindingPlayer:
			DoFindingPlayerAi();
			break;
		case GangsterStateCS.RandomWalk:
			DoRandomWalkAi();
			break;
		}
	}
	private int findingPlayerCount;
	private void DoFindingPlayerAi(){
		if(!playerObj){
			playerObj=GameObject.Find("_Player");
		}

		// A starTime of 0 means no phase is running. Each 3 to 5 s phase that expires clears
		// moveTarget so DoAi picks a new point, and adds to findingPlayerCount.
		if(starTime==0){
			
			starTime=Time.time;
			TIMELONG=Random.Range (3.0f, 5.0f);
		}
		
		if(Time.time-starTime>=TIMELONG){
			moveTarget=null;
			starTime=0;
			findingPlayerCount++;
		}

		switch (gFindingPlayer) {
		case FINDINGPLAYERCS.run:
			// While bUseMoveTarget is set, the first three phases head for roaming points.
			// Otherwise, or once three phases have expired, the agent chases the player object
			// directly.
			if(bUseMoveTarget && findingPlayerCount<3)
			{
				if(moveTarget)
				{
					man.SetDestination(moveTarget.position);
				}
			}else{
				if(playerObj){
					man.SetDestination(playerObj.transform.position);
				}
			}
		
			man.speed=3.5f;
			
			// ApplyDamage treats FindingPlayer as already holding a fighting slot, so no counter
			// changes on this switch.
			if(FindPlayer()){
				gState=GangsterStateCS.Fighting;
				gFighting=FIGHTINGCS.None;
				findingPlayerCount=0;
			}
			
			break;
		case FINDINGPLAYERCS.walk:
			if(bUseMoveTarget && findingPlayerCount<3)
			{
				if(moveTarget)
				{
					man.SetDestination(moveTarget.position);
				}
			}else{
				if(playerObj){
					man.SetDestination(playerObj.transform.position);
				}
			}
			man.speed=1.7f;
			
			if(FindPlayer()){
				gState=GangsterStateCS.Fighting;
				gFighting=FIGHTINGCS.None;
				findingPlayerCount=0;
			}
			break;
		}
	}
	private void DoHideAi(){
		if(!hideTarget){
			int index = Random.Range (0,hidePoints.Length);
			hideTarget=hidePoints[index].transform;
		}
		
		man.SetDestination(hideTarget.position);

		if(gHide==HIDECS.run){
			man.speed=3.5f;
		}else{
			man.speed=1.7f;
		}
		
		// Arriving within 1 m switches to ReadyFight, which still counts as a hide slot;
		// DoReadyFightAi and ApplyDamage release it from there.
		if(Vector3.Distance(transform.position,man.destination)<1f){
			gState=GangsterStateCS.ReadyFight;
			hideTarget=null;
		}
		
		if(FindPlayer()){
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			Vector3 toOther = towardPlayer.position - transform.position;
			// A dot product above 0 means the player is in front of the enemy's facing. An enemy
			// facing away keeps hiding even with a clear line.
			if (Vector3.Dot(forward, toOther) > 0f){
				gState=GangsterStateCS.Fighting;
				hasFightingGCount++;
				hasHideGCount--;
			}
		}
	}
	private void DoRandomWalkAi(){
		
		if(!randomWalkTarget){
			GameObject target;
			if(Random.value>0.5f)
			{
				target=gangsterPoints[Random.Range(0,gangsterPoints.Length)];
			}else{
				target=hidePoints[Random.Range(0,hidePoints.Length)];
			}
			randomWalkTarget=target.transform;
		}
		
		man.SetDestination(randomWalkTarget.position);
		
		if(gRandomWalk==RANDOMWALKCS.run){
			man.speed=3.5f;
		}else{
			man.speed=1.7f;
		}
		
		// Reaching the point clears it, so the next frame picks another and the walk goes on until
		// the player is seen ahead.
		if(Vector3.Distance(transform.position,man.destination)<1f){
			randomWalkTarget=null;
		}
		
		if(FindPlayer()){
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			Vector3 toOther = towardPlayer.position - transform.position;
			if (Vector3.Dot(forward, toOther) > 0f){
				gState=GangsterStateCS.Fighting;
				hasFightingGCount++;
				hasRandomWalkGCount--;
			}
		}
	}
	private void DoReadyFightAi(){
		// Stands still every frame; it leaves only with the player both in view and ahead.
		man.Stop();
		
		if(FindPlayer()){
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			Vector3 toOther = towardPlayer.position - transform.position;
			if (Vector3.Dot(forward, toOther) > 0f){
				gState=GangsterStateCS.Fighting;
				hasFightingGCount++;
				hasHideGCount--;
			}
		}
	}
	private void DoFightingAi(){
		
		switch (gFighting) {
		case FIGHTINGCS.walk_shoot:
		case FIGHTINGCS.run_shoot:

			man.SetDestination(moveTarget.position);

			if (gFighting == FIGHTINGCS.walk_shoot) {
				man.speed = 1.8f;
			} else {
				man.speed = 3.5f;
			}
			
			// Distance2Pos ignores height. On arrival a stationary sub-state from shoot to
			// crouch_shoot is drawn and held for 5.1 to 10.1 s.
			if(Distance2Pos(transform.position,man.destination)<1f){
					gFighting=(FIGHTINGCS)Random.Range((int)(FIGHTINGCS.shoot),(int)(FIGHTINGCS.crouch_shoot+1));
					moveTarget=null;
					starTime=Time.time;
					TIMELONG=Random.Range (5.1f, 10.1f);
			}
			
			break;
		default:
			man.Stop();
		
			if(starTime==0){
				 
				starTime=Time.time;
				TIMELONG=Random.Range (5.5f, 10.5f);
			}
			
			// When the hold expires, gFighting returns to None and DoPlay draws a new sub-state
			// from walk_shoot to crouch_shoot, possibly a moving one.
			if(Time.time-starTime>=TIMELONG){	
				gFighting=FIGHTINGCS.None;
				starTime=0;
			}
			break;
		}
		
		
		// FindPlayer2 runs first and switches to FindingPlayer when blocked; because of &&,
		// TowardPlayer turns the body only when the line is clear. Firing needs TowardPlayer to
		// return false.
		if(FindPlayer2() && !TowardPlayer())
		{
			ShootGun();
		}

	}
	private void DoIdleAi(){

		if(FindPlayer())
		{
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			Vector3 toOther = towardPlayer.position - transform.position;
			if (Vector3.Dot(forward, toOther) > 0f){
				gState=GangsterStateCS.Fighting;
				hasFightingGCount++;
			}else{
				// With the player behind, Random.Range(0,10) gives 0 to 9: values 5 to 9 fight and
				// 0 to 4 hide.
				int f=Random.Range(0,10);
				if(f>=5){
					gState=GangsterStateCS.Fighting;
					hasFightingGCount++;
				}else{
					gState=GangsterStateCS.Hide;
					hasHideGCount++;
				}
			}
		}
	}
	private void DoPlay ()
	{
			// Each branch draws a sub-state only while it is None. Int Random.Range excludes its
			// upper bound, hence the +1 to include the last named member.
			switch (gState) {
			case GangsterStateCS.Idle:
				if(gIdle==IDLECS.None)
				{
					gIdle=(IDLECS)Random.Range((int)(IDLECS.idle),(int)(IDLECS.armed+1));
				}
				PlayIdle ();
				break;
			case GangsterStateCS.Fighting:
				if(gFighting==FIGHTINGCS.None)
				{
					gFighting=(FIGHTINGCS)Random.Range((int)(FIGHTINGCS.walk_shoot),(int)(FIGHTINGCS.crouch_shoot+1));
				}
				PlayFight();
				break;
			case GangsterStateCS.Reload:
				// The reload clip follows the fight sub-state: moving shots reload on the run,
				// crouched shots reload crouched, and all others stand.
				switch(gFighting){
				case FIGHTINGCS.walk_shoot:
				case FIGHTINGCS.run_shoot:
					gReload=RELOADCS.run_reload;
					break;

				case FIGHTINGCS.shoot:
					gReload=RELOADCS.stand_reload;
					break;

				case FIGHTINGCS.crouch_shoot:
					gReload=RELOADCS.crouch_reload;
					break;	
				default:
					gReload=RELOADCS.stand_reload;
					break;
				}
					PlayReload();
				break;
			case GangsterStateCS.Die:
				// The death clip is drawn and sent once; later frames skip it because gDie stays
				// set.
				if(gDie==DIECS.None)
				{
					gDie=(DIECS)Random.Range((int)(DIECS.die),(int)(DIECS.hit_to_die2+1));
					PlayDie2();	
				}
				break;
			case GangsterStateCS.ReadyFight:
				if(gReadyFight==READYFIGHTCS.None)
				{
					gReadyFight=(READYFIGHTCS)Random.Range((int)(READYFIGHTCS.idle),(int)(READYFIGHTCS.idle2+1));
				}
				PlayReadyFight();
				break;
			case GangsterStateCS.Hide:
				if(gHide==HIDECS.None)
				{
					gHide=(HIDECS)Random.Range((int)(HIDECS.walk),(int)(HIDECS.run+1));
				}
				PlayHide();
				break;
			case GangsterStateCS.FindingPlayer:
				if(gFindingPlayer==FINDINGPLAYERCS.None)
				{
					gFindingPlayer=(FINDINGPLAYERCS)Random.Range((int)(FINDINGPLAYERCS.walk),(int)(FINDINGPLAYERCS.run+1));
				}
				PlayFindPlayer();
				break;
			case GangsterStateCS.RandomWalk:
				if(gRandomWalk==RANDOMWALKCS.None)
				{
					gRandomWalk=(RANDOMWALKCS)Random.Range((int)(RANDOMWALKCS.walk),(int)(RANDOMWALKCS.run+1));
				}
				PlayRandomWalk();
				break;
			}
	}
	private string prePlayAnimName=string.Empty;
	private void PlayIdle ()
	{
		// prePlayAnimName is shared by all Play methods, so a clip name is sent only when it
		// changes. The enum name doubles as the clip name, and None is recorded but never sent.
		if(prePlayAnimName.Equals(string.Empty+gIdle))
		{
			return;
		}
		prePlayAnimName=string.Empty+gIdle;
		if (gIdle != IDLECS.None) {
			SendMessage ("playAnimByName",string.Empty+gIdle,SendMessageOptions.DontRequireReceiver);
		}
	}
	private void PlayFight ()
	{
		string animName = string.Empty + gFighting;

		if(prePlayAnimName.Equals(animName))
		{
			return;
		}
		prePlayAnimName=animName;
		if (gFighting != FIGHTINGCS.None) {
			SendMessage ("playAnimByName", animName, SendMessageOptions.DontRequireReceiver);
		}
	}
	private void PlayReadyFight(){
		if(prePlayAnimName.Equals(string.Empty+gReadyFight))
		{
			return;
		}
		prePlayAnimName=string.Empty+gReadyFight;
		if (gReadyFight != READYFIGHTCS.None) {
			SendMessage ("playAnimByName",string.Empty+gReadyFight,SendMessageOptions.DontRequireReceiver);
		}
	}
	private void PlayHide()
	{
		if(prePlayAnimName.Equals(string.Empty+gHide))
		{
			return;
		}
		prePlayAnimName=string.Empty+gHide;
		if (gHide != HIDECS.None) {
			SendMessage ("playAnimByName",string.Empty+gHide,SendMessageOptions.DontRequireReceiver);
		}
	}
	private void PlayReload(){
		if(prePlayAnimName.Equals(string.Empty+gReload))
		{
			return;
		}
		prePlayAnimName=string.Empty+gReload;
		if (gReload != RELOADCS.None) {
			SendMessage ("playAnimByName",string.Empty+gReload,SendMessageOptions.DontRequireReceiver);
		}
	}
	private void PlayDie2(){
		if(prePlayAnimName.Equals(string.Empty+gDie))
		{
			return;
		}
		prePlayAnimName=string.Empty+gDie;
		if (gDie != DIECS.None) {
			SendMessage ("playAnimByName",string.Empty+gDie,SendMessageOptions.DontRequireReceiver);
		}
	}
	private void PlayFindPlayer(){
		if(prePlayAnimName.Equals(string.Empty+gFindingPlayer))
		{
			return;
		}
		prePlayAnimName=string.Empty+gFindingPlayer;
		if (gFindingPlayer != FINDINGPLAYERCS.None) {
			SendMessage ("playAnimByName",string.Empty+gFindingPlayer,SendMessageOptions.DontRequireReceiver);
		}
	}
	private void PlayRandomWalk()
	{
		if(prePlayAnimName.Equals(string.Empty+gRandomWalk))
		{
			return;
		}
		prePlayAnimName=string.Empty+gRandomWalk;
		if (gRandomWalk != RANDOMWALKCS.None) {
			SendMessage ("playAnimByName",string.Empty+gRandomWalk,SendMessageOptions.DontRequireReceiver);
		}
	}
	private void BfTexture()
	{
		// Gives bfObj's material one of three textures with equal odds.
		int f=Random.Range(0,3);
		switch(f){
		case 0:
			bfObj.renderer.material.mainTexture=(Texture)Resources.Load("arctic");
			break;
		case 1:
			bfObj.renderer.material.mainTexture=(Texture)Resources.Load("arctic_2");
			break;
		case 2:
			bfObj.renderer.material.mainTexture=(Texture)Resources.Load("arctic_3");
			break;
		default:
			bfObj.renderer.material.mainTexture=(Texture)Resources.Load("arctic");
			break;
		}
	}
	private float Distance2Pos(Vector3 pos1,Vector3 pos2){
		// Vector3 is a struct, so zeroing y flattens only these local copies, not the caller's
		// positions.
		pos1.y = pos2.y = 0;
		return Vector3.Distance(pos1, pos2);
	}
	private void ShootGun()
	{
		// A beginShootTime of 0 marks no burst in progress; the first call only starts the timer,
		// so the first round comes one interval later.
		if (beginShootTime == 0) {
						beginShootTime = Time.time;
		}

		// At most one round per call: with 0.1 s that is up to ten a second. Each round hits with
		// probability hitPlayRandom for attackforce damage.
		if (Time.time - beginShootTime >= shootTimeInterval) {
			if(!FindPlayer())
				return;

			fireEffectParticleSystem.Play();
			if(!playerObj){
				playerObj=GameObject.Find("_Player");
			}
			if(Random.value<= hitPlayRandom && playerObj){
				playerObj.SendMessage("ApplyDamage", attackforce,SendMessageOptions.DontRequireReceiver);	
			}

			bulletsPerClip--;
			beginShootTime = Time.time;
			SendMessage("M4a1ShootSound");
		}

		// An empty clip enters Reload and clears the timer. The clip refills only when
		// ReloadComplete arrives after the reload clip ends.
		if (bulletsPerClip <= 0) {
			gState=GangsterStateCS.Reload;
			beginShootTime=0;
			SendMessage("M4a1ClipSound");
		}
	}
	private bool TowardPlayer2(){
		if(!towardPlayer){
			towardPlayer=GameObject.Find("towardto").transform;
		}
		Quaternion newRotation =Quaternion.LookRotation(towardPlayer.position-transform.position,Vector3.up);
		Vector3 eu=transform.rotation.eulerAngles;
		transform.rotation=Quaternion.Slerp(transform.rotation,newRotation,Time.deltaTime*5f);
		
		eu-=transform.rotation.eulerAngles;
		
		if(Mathf.Abs(eu.y)>0.1f){
			return true;
		}else{
			return false;
		}
	}
	private bool TowardPlayer(){
		if(!towardPlayer){
			towardPlayer=GameObject.Find("towardto").transform;
		}
		Quaternion newRotation =Quaternion.LookRotation(towardPlayer.position-transform.position,Vector3.up);
		// Slerps a Time.deltaTime*5 fraction toward the aim point. A yaw change above 0.1 degrees
		// in this call counts as still turning.
		Vector3 eu=transform.rotation.eulerAngles;
		transform.rotation=Quaternion.Slerp(transform.rotation,newRotation,Time.deltaTime*5f);
		
		eu-=transform.rotation.eulerAngles;
		
		if(Mathf.Abs(eu.y)>0.1f){
		
			// While turning it returns true to hold fire, except at most once per 0.5 s, when it
			// returns false so a round can go out mid-turn.
			if(Time.time- intervalShootingTime>0.5f){
				intervalShootingTime=Time.time;
				return false;
			}
			return true;
		}else{
			return false;
		}
	}
	private float intervalShootingTime;
	public Transform headobj;
	
	public LayerMask layerMask;
	private bool FindPlayer2(){
		
		if(!towardPlayer){
			towardPlayer=GameObject.Find("towardto").transform;
		}
		Vector3 targetPos=towardPlayer.position;
		
		RaycastHit hit;
		// The line runs from the head to the aim point. A hit on anything not named _Player counts
		// as blocked; no hit counts as visible.
		if (Physics.Linecast(headobj.position, targetPos, out hit,layerMask.value)) {
			if(hit.collider.gameObject.name!="_Player"){
				gState=GangsterStateCS.FindingPlayer;
				// When blocked, the enemy starts searching. On any map index other than 3 it
				// chases the player directly; on 3 it does so when a 1 to 99 roll is at most
				// terroristsIntelligent+50, otherwise it roams points first.
				if(GameData.curMapPos!=3)
				{
					bUseMoveTarget=false;
				}else if (Random.Range(1,100) <= GameData.terroristsIntelligent+50) {
					bUseMoveTarget=false;
				}else{
					bUseMoveTarget=true;
				}
				return false;
			}else{
				return true;
			}
		}
		return true;
	}
	private bool FindPlayer(){
		if(!towardPlayer){
			towardPlayer=GameObject.Find("towardto").transform;
		}
		Vector3 targetPos=towardPlayer.position;
		RaycastHit hit;
		// Same test as FindPlayer2 but without changing state, so decisions can poll it freely.
		if (Physics.Linecast(headobj.position, targetPos, out hit,layerMask.value)) {
			if(hit.collider.gameObject.name!="_Player"){
				return false;
			}else{
				return true;
			}
		}
		return true;
	}
	void ReloadComplete()
	{
		// A death during reload keeps Die. Otherwise the clip refills and the enemy returns to
		// Fighting, whose slot Reload kept.
		if (gState != GangsterStateCS.Die) {
			bulletsPerClip = bc;
			gState = GangsterStateCS.Fighting;
    	}
	}
	public void ApplyDamage(bool bHitHead)
	{
		// Hits on a dead enemy are ignored. Any other hit forces Fighting before damage, so a
		// hidden or idle enemy reacts.
		if (gState != GangsterStateCS.Die) {
						if (gState != GangsterStateCS.Fighting)
						{
								// Moving into fighting frees a hide or walk slot and takes a fighting one;
								// Reload and FindingPlayer already hold theirs.
								if (gState == GangsterStateCS.Hide || gState == GangsterStateCS.ReadyFight) {
										hasHideGCount--;
								} else if (gState == GangsterStateCS.RandomWalk) {
										hasRandomWalkGCount--;
								}
								if (gState != GangsterStateCS.Reload && gState != GangsterStateCS.FindingPlayer) {
										hasFightingGCount++;
								}
								gState= GangsterStateCS.Fighting;
						}
						Killed (bHitHead);
				}
	}
	public void Killed(bool bHitHead)
	{
		if(bHitHead){
			// Damage is gun power times defense, doubled on a headshot: power 50 with defense 0.25
			// takes 12.5, or 25 on the head.
			gBlood -= 2*GameData.gunsAttackPower[GameData.curSelectedGun]*defense;
		}else{
			gBlood -= GameData.gunsAttackPower[GameData.curSelectedGun]*defense;
		}
		if (gBlood > 0) {
			// 0.01 turns the 100 starting health into a 0 to 1 fraction for the bar.
			Messenger<float>.Broadcast("showEnemyBlood",0.01f*gBlood);
			Messenger.Broadcast("PlayHit");	
		}else{
			GameData.kills++;
			gBlood=0;

			if(bHitHead)
			{
				// Headshot bonus: 13 coins become (int)16.9 = 16.
				rewardCoins=(int)(1.3f*rewardCoins);
				Messenger<string>.Broadcast("showKillEnemyMsg","Headshot! +"+rewardCoins+ " coins");
				Messenger.Broadcast("PlayNiceSound");
			}else{
				Messenger<string>.Broadcast("showKillEnemyMsg","+"+rewardCoins+ " coins");
			}
			Messenger<float>.Broadcast("showEnemyBlood",0f);	
			Messenger.Broadcast("MoneyTakeSound");

			GameData.saveCoinCount(GameData.coinCount+rewardCoins);
			gameObject.tag="GangstersDeath";
			man.Stop();
			GameData.gCountKilled_DefaultMode++;
			// Coming through ApplyDamage, the state is already Fighting here, so the slot taken
			// there is released.
			if(gState==GangsterStateCS.Fighting || gState==GangsterStateCS.Reload){
				hasFightingGCount--;
			}
			gState=GangsterStateCS.Die;
			Destroy(GetComponent("NavMeshAgent"));
			Messenger.Broadcast("PlayGDie");
			// The tag was changed above, so this enemy no longer counts. With none left, the level
			// ends 2 s later once the kill total reaches gCount_CustomMode; otherwise a new wave
			// is requested.
			GameObject[] gangsters= GameObject.FindGameObjectsWithTag("Gangsters");
			if(gangsters.Length==0) 
			{
				if(GameData.gCountKilled_DefaultMode >= GameData.gCount_CustomMode)
				{
					Invoke("MakeNextLevel",2);
				}else{
					Messenger.Broadcast("makeGangstersWaveDefaultMode");
				}
			}
		}
	}
	private void MakeNextLevel()
	{
		Messenger.Broadcast("makeGangstersLevel");
	}
	/// <summary>
	/// Zeros only the has-counters; the caps and cached point arrays keep their values.
	/// </summary>
	public static void ResetGangster(){
		hasFightingGCount=0;
		hasHideGCount=0;
		hasRandomWalkGCount =0;
	}
}
