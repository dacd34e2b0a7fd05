using UnityEngine;

/// <summary>
/// The player on "_Player": life, the sight, reload, jump, fire, weapon switch and crouch. The play
/// screen and the fire button set the bPressed flags; Update acts on them during play only.
/// </summary>
public class Player : MonoBehaviour {
	public static bool bGameOver = false;
	public static bool bSight = false;
	public static bool bPressedReloadBtn = false;
	public static bool bPressedJumpBtn = false;
	public static bool bPressedSightBtn = false;
	public static bool bPressedFireBtn = false;
	public static float lifeValue = 100;

	public bool bSquat = false;

	// One weapon object per gun index, under the camera; only the current one is shown.
	public GameObject[] weapons;

	private Camera playerCamera;
	private CharacterController cc;
	private float cameraFov;
	private float cameraHeight;
	private float squatDrop = 0.6f;
	private float jumpSpeed = 4f;
	private float gravity = 9.8f;
	private float ySpeed;
	private float groundY;
	private bool bJumping;
	private float fireTime = -GameData.fireInterval;

	void Awake () {
		cc = GetComponent<CharacterController>();
		playerCamera = GetComponentInChildren<Camera>();
		cameraFov = playerCamera.fov;
		cameraHeight = playerCamera.transform.localPosition.y;
		GameSniper.player = transform;
		GameSniper.playerController = playerCamera.transform;
	}

	void Start () {
		Messenger.AddListener("startGame", startGame);
		Messenger<int>.AddListener("switchWeapon", switchWeapon);
		switchWeapon(GameData.curSelectedGun);
	}

	void Update () {
		// Presses made off the play screen or after the end are dropped.
		if (GameData.gameState != GameState.GAMEPLAY || bGameOver) {
			bPressedReloadBtn = bPressedJumpBtn = bPressedSightBtn = false;
			return;
		}

		if (bPressedSightBtn) {
			bPressedSightBtn = false;
			bSight = !bSight;
		}
		// The sight zooms to the slider's field of view; out of it the camera keeps its own.
		playerCamera.fov = bSight ? GameData.fov : cameraFov;

		if (bPressedReloadBtn) {
			bPressedReloadBtn = false;
			Reload();
		}

		if (bPressedJumpBtn) {
			bPressedJumpBtn = false;
			if (!bJumping) {
				bJumping = true;
				ySpeed = jumpSpeed;
				groundY = transform.position.y;
			}
		}
		if (bJumping) {
			cc.Move(Vector3.up * ySpeed * Time.deltaTime);
			ySpeed -= gravity * Time.deltaTime;
			if (transform.position.y <= groundY) {
				cc.Move(Vector3.up * (groundY - transform.position.y));
				bJumping = false;
			}
		}

		// Held fire shoots once every fireInterval seconds.
		if (bPressedFireBtn && Time.time - fireTime >= GameData.fireInterval) {
			fireTime = Time.time;
			Fire();
		}
	}

	/// <summary>
	/// A full magazine from the next clip, if a clip is left and the magazine is not full.
	/// </summary>
	void Reload () {
		int gun = GameData.curSelectedGun;
		if (GameData.gunsBulletsClip[gun] <= 0 || GameData.gunBullets[gun] >= GameData.gunsBulletsPerClip[gun]) {
			return;
		}
		GameData.saveGunBulletsClip(gun, GameData.gunsBulletsClip[gun] - 1);
		GameData.gunBullets[gun] = GameData.gunsBulletsPerClip[gun];
		GameData.saveGunBullets();
		weapons[gun].SendMessage("ClipSound");
		Messenger.Broadcast("updatePlayData");
	}

	/// <summary>
	/// One shot along the camera's aim; an empty magazine reloads instead.
	/// </summary>
	void Fire () {
		int gun = GameData.curSelectedGun;
		if (GameData.gunBullets[gun] <= 0) {
			Reload();
			return;
		}
		GameData.gunBullets[gun]--;
		weapons[gun].SendMessage("ShootSound");

		Transform aim = playerCamera.transform;
		RaycastHit hit;
		if (Physics.Raycast(aim.position, aim.TransformDirection(Vector3.forward), out hit)) {
			GangsterCS gangster = hit.transform.root.GetComponent<GangsterCS>();
			if (gangster && gangster.tag == "Gangsters") {
				bool hitHead = hit.transform == gangster.headobj;
				if (hitHead) {
					GameData.headshots++;
				}
				gangster.ApplyDamage(hitHead);
			}
		}
		Messenger.Broadcast("updatePlayData");
	}

	/// <summary>
	/// Takes that gun at once, since the play screen redraws right after the broadcast.
	/// </summary>
	void switchWeapon (int index) {
		GameData.curSelectedGun = index;
		for (int i = 0; i < weapons.Length; i++) {
			weapons[i].SetActiveRecursively(i == index);
		}
	}

	public void DoHide () {
		bSquat = true;
		SetCameraHeight(cameraHeight - squatDrop);
	}

	public void DoNoHide () {
		bSquat = false;
		SetCameraHeight(cameraHeight);
	}

	private void SetCameraHeight (float y) {
		Vector3 p = playerCamera.transform.localPosition;
		p.y = y;
		playerCamera.transform.localPosition = p;
	}

	/// <summary>
	/// Sent by an enemy's hit; the defense power scales the damage down.
	/// </summary>
	void ApplyDamage (float damage) {
		if (GameData.gameState != GameState.GAMEPLAY || bGameOver) {
			return;
		}
		lifeValue -= damage * GameData.defensePowerxs;
		if (lifeValue <= 0) {
			lifeValue = 0;
			bGameOver = true;
			Messenger<bool>.Broadcast("showGameOver", false);
		}
		Messenger.Broadcast("updatePlayData");
	}

	void startGame () {
		lifeValue = 100;
		bGameOver = false;
		bSight = false;
		// The store may have equipped another gun since the last round.
		switchWeapon(GameData.curSelectedGun);
	}
}
