using UnityEngine;

// distribute the validator assert calls among the MonoBehaviours so the checks
// run along their lifecycle at the points of likely impact

public class ExambleObject : MonoBehaviour, IValidatable
{
    public void AssertVariableDataIsValid()
    {
        // assert that we reference other things correctly
        if (AttachedRigidbody == null)
        {
            // Instead of a simple error message, we use an validator issue that can auto-resolve itself
            // example: reassigning broken references, assert a field has a proper value etc.
            ValidatorIssue.CreateAndRegisterValidatorIssueWithSolution(name + " Missing AttachedRigidbody reference!",
                                                                       this,
                                                                       "Try Get Component",
                                                                       () =>
                                                                       {
                                                                           AttachedRigidbody = GetComponent<Rigidbody>();
                                                                       });
            return;
        }
        // Other example issues
        else if (AttachedRigidbody.isKinematic)
        {
            ValidatorIssue.CreateAndRegisterValidatorIssueWithSolution(name + " AttachedRigidbody is set kinematic!",
                                                                       this,
                                                                       "Set Non Kinematic",
                                                                       SetNonKinematic);
        }
        // Example ValidatorIssue without a solution
        if (transform.localScale.x < 0 || transform.localScale.y < 0 || transform.localScale.z < 0)
        {
            ValidatorIssue.CreateAndRegisterValidatorIssue("Scale of the object is all messed up",
                                                           transform);
        }
    }

    private void SetNonKinematic()
    {
        AttachedRigidbody.isKinematic = false;
    }

    public Rigidbody AttachedRigidbody;

    private void FixedUpdate()
    {
        AttachedRigidbody.AddForce(-Physics.gravity * 2f, ForceMode.Force);
    }
}
