using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Rolls for wild encounters when the hero steps onto a new tile covered by any of the TileAreas
/// tilemaps, and opens NPC dialogue on contact.
/// </summary>
public class ControleColisao : MonoBehaviour
{
    /// <summary>
    /// Chance per new grass tile, compared against Random.value in [0,1); 0.1 means about one
    /// encounter every ten grass steps.
    /// </summary>
    public float encounterRate = 0.1f; // Taxa de encontro de Pokémon selvagem
    private PlayerInput playerInput;
    private InputAction interactAction;
    public BattleController battleController;
    public TileEntity[] TileAreas;
    private Vector3Int lastTilePosition;

    private void Awake()
    {
        playerInput = GetComponent<PlayerInput>();
        // The action name must match an action in the PlayerInput asset, or the indexer finds
        // nothing.
        interactAction = playerInput.actions["Confirmar"];
    }

    private void Start()
    {
        // The hero starting exactly on cell (0,0,0) will not roll until leaving that cell.
        lastTilePosition = Vector3Int.zero;
    }

    private void Update()
    {
        // Only position changes onto grass update lastTilePosition, so walking off grass and back
        // onto the same grass cell does not roll again.
        Vector3Int currentTilePosition = GetCurrentTilePosition();

        // Verifica se o jogador mudou de tile e se o tile atual tem grama
        if (currentTilePosition != lastTilePosition && IsGrassTile(currentTilePosition, out TileEntity tileEntity))
        {
            // Verifica se o jogador encontrou um Pokémon selvagem
            CheckForEncounter(tileEntity);

            // Atualiza o último tile
            lastTilePosition = currentTilePosition;
        }
    }

    private Vector3Int GetCurrentTilePosition()
    {
        // All areas are assumed to share the grid of the first tilemap; an empty TileAreas array
        // throws here every frame.
        return TileAreas[0].tilemap.WorldToCell(transform.position);
    }

    /// <summary>
    /// The first area whose tilemap has a tile at the cell wins, so the order of TileAreas decides
    /// which enemy list applies where areas overlap.
    /// </summary>
    private bool IsGrassTile(Vector3Int tilePosition, out TileEntity tileEntity)
    {
        foreach (TileEntity area in TileAreas)
        {
            if (area.tilemap.HasTile(tilePosition))
            {
                tileEntity = area;
                return true;
            }
        }

        tileEntity = null;
        return false;
    }



    private void CheckForEncounter(TileEntity tileEntity)
    {
            // Verifica se houve um encontro de Pokémon selvagem com base na taxa de encontro definida
            if (Random.value < encounterRate)
            {
                EntityStats Pokémon = GetRandomPokemon(tileEntity.Enemies);
                StartBattle(Pokémon);
            }
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so the index stays in range; an empty enemy
    /// list makes it 0..0 and the indexing throws.
    /// </summary>
    private EntityStats GetRandomPokemon(List<EntityStats> enemies)
    {
        int index = Random.Range(0, enemies.Count);
        return enemies[index];

    }

    private void StartBattle(EntityStats enemy)
    {
        battleController.StartBattle(enemy);
    }

    private void OnCollisionStay2D(Collision2D collision)
    {

    // triggered is true only in the frame the action fired, so the hero must press while still
    // touching the NPC.
    if (collision.gameObject.CompareTag("Npc") && interactAction.triggered)
    {

        NpcSample iniciar =   collision.gameObject.GetComponent<NpcSample>();
        iniciar.IniciarD();


    }
}




private void OnEnable()
    {
        interactAction.Enable();
    }

    private void OnDisable()
    {
        interactAction.Disable();
    }


    /// <summary>
    /// Toggling the action off and on leaves it enabled after PlayerInput has been re-enabled.
    /// </summary>
    public void RebindInteractAction()
    {
        // Desativa e reativa a ação de interação
        interactAction.Disable();
        interactAction.Enable();
    }
}
