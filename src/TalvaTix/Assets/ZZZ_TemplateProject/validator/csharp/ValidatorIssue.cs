// A problem found by validating a component's data, with optional named fixes; registered issues are kept and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ValidatorIssue
{
    /// <summary>
    /// Only Register adds to this list and nothing here clears it, so issues pile up across
    /// validation runs.
    /// </summary>
    public static readonly List<ValidatorIssue> Issues = new List<ValidatorIssue>();

    /// <summary>
    /// Every creation call goes through this hook. By default Register stores and logs the issue,
    /// and replacing the hook changes both.
    /// </summary>
    public static Action<ValidatorIssue> onValidatorIssue = Register;

    public string message;
    public UnityEngine.Object[] contexts;
    public List<KeyValuePair<string, Action>> solutions = new List<KeyValuePair<string, Action>>();

    public ValidatorIssue(string message, params UnityEngine.Object[] contexts)
    {
        this.message = message;
        this.contexts = contexts;
    }

    public UnityEngine.Object Context
    {
        // Gives the first context, or null when none was given.
        get { return contexts != null && contexts.Length > 0 ? contexts[0] : null; }
    }

    public static ValidatorIssue CreateAndRegisterValidatorIssue(string message, params UnityEngine.Object[] contexts)
    {
        ValidatorIssue issue = new ValidatorIssue(message, contexts);
        onValidatorIssue.Invoke(issue);
        return issue;
    }

    /// <summary>
    /// Unlike the other creator, this takes exactly one context. It attaches one named solution
    /// before the hook runs, so handlers already see the solution.
    /// </summary>
    public static ValidatorIssue CreateAndRegisterValidatorIssueWithSolution(string message, UnityEngine.Object context, string solutionName, Action solution)
    {
        ValidatorIssue issue = new ValidatorIssue(message, context);
        issue.solutions.Add(new KeyValuePair<string, Action>(solutionName, solution));
        onValidatorIssue.Invoke(issue);
        return issue;
    }

    private static void Register(ValidatorIssue issue)
    {
        Issues.Add(issue);
        UnityEngine.Object context = issue.Context;
        // The context's name is added to the message, and the context is passed to the log so that
        // selecting the entry in the editor points at that object.
        string where = context != null ? " (" + context.name + ")" : string.Empty;
        Debug.LogWarning("Validator: " + issue.message + where, context);
    }
}
