using System.Collections.Generic;
using UnityEngine;

/// <summary>The script of the sub-categories canvas: a button for each sub-category, and a random choice.</summary>
public class SubCategories : MonoBehaviour
{
    // The sub-category buttons are made under this wrapper, above the canvas's random and close buttons.
    public RectTransform subCategoriesWrapper;

    private readonly List<GameObject> _subCategoryButtons = new List<GameObject>();
    private readonly System.Random _random = new System.Random();
    private List<Category> _subCategories;
    private GameManager _gameManager;

    public void Generate(List<Category> subCategories, GameManager gameManager, UIManager uiManager)
    {
        _subCategories = subCategories;
        _gameManager = gameManager;
        foreach (var button in _subCategoryButtons)
        {
            Destroy(button);
        }
        _subCategoryButtons.Clear();
        foreach (var category in subCategories)
        {
            _subCategoryButtons.Add(Common.CreateButton(category.name, subCategoriesWrapper, uiManager,
                () => gameManager.StartGame(category)));
        }
    }

    /// <summary>Clicked by the canvas's "random category" button.</summary>
    public void RandomCategoryChosen()
    {
        _gameManager.StartGame(_subCategories[_random.Next(_subCategories.Count)]);
    }
}
