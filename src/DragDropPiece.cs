/*
 * Drag behaviour for a puzzle piece: while dragged it grows to full scale and sparkles. On release
 * it snaps into a PieceContainer whose Code matches its Piece's Code; otherwise it plays error
 * feedback and stays draggable.
 */
using UnityEngine;

public class DragDropPiece : UIDragDropItem {
    public ParticleSystem StarsParticles;
    public ParticleSystem CorrectParticles;
    public ParticleSystem ErrorParticles;

    public AudioClip ErrorSound;
    public AudioClip CorrectSound;

    public override void StartDragging()
    {
        base.StartDragging();
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.one, "time", 1f));

        // The tween brings the piece from its grid scale back to unit scale, and clearing the
        // restriction lets the drag start in any direction.
        this.restriction = UIDragDropItem.Restriction.None;
        StarsParticles.Play();
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        StarsParticles.Stop();
        if (surface != null && surface.CompareTag("PieceContainer") && surface.GetComponent<PieceContainer>().Code == this.GetComponent<Piece>().Code )
        {
            CorrectParticles.Play();
            SoundManager.instance.PlaySound(CorrectSound, false, 1f);

            // A correct drop reparents the piece to the container and slides it to local zero over
            // 0.7 seconds. Destroying both colliders stops either one from being dragged or
            // dropped on again, before the panel checks whether the puzzle is complete.
            mTrans.parent = surface.transform;
            iTween.MoveTo(this.gameObject, iTween.Hash("position", Vector3.zero, "time", .7f, "islocal", true));
            Destroy(this.GetComponent<BoxCollider>());
            Destroy(surface.GetComponent<BoxCollider>());
            GetComponent<Piece>().IsColocated = true;

            GameManager.Instance.gameDirector.panelSelectPuzzle.CheckFinalPuzzle(true);

        }else
        {
            // Re-enables mCollider so the piece can be picked up again after a wrong drop.
            mCollider.enabled = true;
            ErrorParticles.Play();
            SoundManager.instance.PlaySound(ErrorSound, false, 1f);
        }
        
    }

}
