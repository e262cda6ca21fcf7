using System.Collections.Generic;

/// <summary>One sub-category: its name as shown, and its riddles.</summary>
public class Category
{
    public string name;
    public List<string> riddles;
}
