using UnityEngine;

// The frog's armour bursting off when it uses its extra life: as many pieces as the frog's explode data says
// (GlobalSettings.GetFrogExplodePartsData: 4 or 2, none for frogs without armour), flung out from the frog and falling
public class ArmourExploder : MonoBehaviour
{
	const float explodeTime = 1.0f;
	const float pieceSpeedX = 2.5f;
	const float pieceSpeedY = 7.0f;
	const float gravity = 22.0f;

	public Renderer[] armourPieces = new Renderer[4];

	private Vector3[] pieceVelocities;
	private float explodeTimer;
	private bool exploding;

	void OnEnable()
	{
		pieceVelocities = new Vector3[armourPieces.Length];
		ShowPieces(0);
	}

	public void TriggerExplosion(Vector3 position, int frogNumber)
	{
		int partsTotal = Mathf.Min(GlobalSettings.GetFrogExplodePartsData(frogNumber).value, armourPieces.Length);

		for (int i = 0; i < partsTotal; i++)
		{
			Transform piece = armourPieces[i].transform;
			piece.position = new Vector3(position.x, position.y, piece.position.z);
			// alternately left and right, the later pieces further out
			float side = (i % 2 == 0) ? -1.0f : 1.0f;
			pieceVelocities[i] = new Vector3(side * pieceSpeedX * (1 + i / 2), pieceSpeedY, 0);
		}
		ShowPieces(partsTotal);

		explodeTimer = 0;
		exploding = partsTotal > 0;
	}

	void Update()
	{
		if (!exploding)
			return;

		explodeTimer += Time.smoothDeltaTime;
		if (explodeTimer >= explodeTime)
		{
			ShowPieces(0);
			exploding = false;
			return;
		}

		for (int i = 0; i < armourPieces.Length; i++)
		{
			if (armourPieces[i].enabled)
			{
				pieceVelocities[i].y -= gravity * Time.smoothDeltaTime;
				armourPieces[i].transform.position += pieceVelocities[i] * Time.smoothDeltaTime;
			}
		}
	}

	private void ShowPieces(int count)
	{
		for (int i = 0; i < armourPieces.Length; i++)
		{
			armourPieces[i].enabled = i < count;
		}
	}
}
