// Stand-in for the Unity project's assets that are not here: sprites, sounds, the mixer, items,
// recipes, shop lists, creatures and conversations, made in code with their Inspector values.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

namespace Example
{
    class Assets
    {
        readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
        public readonly AudioMixer Mixer = new AudioMixer { name = "Mixer" };
        public readonly AudioClip Clique = new AudioClip { name = "clique" };
        public readonly AudioClip SomVoltar = new AudioClip { name = "voltar" };
        public readonly Item Pocao, Mana, Elixir, Minerio, Madeira, Espada, Elmo;
        public readonly Item[] Itens;
        public readonly Recipes[] Receitas;
        public readonly ItemComprar[] Venda;
        public readonly EntityStats Slime, Lobo, HeroiBatalha;
        public readonly Conversa Abertura, Ferreiro, Mercador;

        // Missing art: each sprite is a blank placeholder that only carries a name.
        public Sprite Sprite(string name)
        {
            if (!sprites.TryGetValue(name, out Sprite sprite)) sprites[name] = sprite = new Sprite { name = name };
            return sprite;
        }

        static Item.PrecoItem Preco(int valor, MaterialVenda tipo) => new Item.PrecoItem { PrecoV = valor, TipoVenda = tipo };

        static Item.EfeitosItem Efeito(Parametros parametro, float valor) => new Item.EfeitosItem { ParamEfeito = parametro, ValorEfeito = valor };

        Item NewItem(int id, string name, TipoItem tipo, TipoItem tipo2, bool stack, int numberStack, Item.PrecoItem[] precos, params Item.EfeitosItem[] efeitos) =>
            new Item
            {
                name = name, Id = id, TipoDoItem = tipo, TipoDoItem2 = tipo2, sprite = Sprite(name), Stack = stack,
                NumberStack = numberStack, Precos = precos, Efeitos = new List<Item.EfeitosItem>(efeitos)
            };

        static Recipes.RecipeItemModel Ingrediente(Item item, int quant) => new Recipes.RecipeItemModel { item = item, quant = quant };

        static FalasDaConversa Fala(Personagens quem, params string[] ids) => new FalasDaConversa { Personagem = quem, IdTexto = ids };

        public Assets()
        {
            Pocao = NewItem(1, "pocao_vida", TipoItem.Uso, TipoItem.Buff, true, 5, new[] { Preco(10, MaterialVenda.Comum) }, Efeito(Parametros.RecuHp, 30));
            Mana = NewItem(2, "pocao_mana", TipoItem.Uso, TipoItem.Buff, true, 5, new[] { Preco(12, MaterialVenda.Comum) }, Efeito(Parametros.RecuMp, 30));
            Elixir = NewItem(3, "elixir_forca", TipoItem.Buff, TipoItem.Uso, true, 5, new[] { Preco(20, MaterialVenda.Comum) }, Efeito(Parametros.PlusFor, 20));
            Minerio = NewItem(4, "minerio_ferro", TipoItem.Uso, TipoItem.Uso, true, 10, new[] { Preco(5, MaterialVenda.Comum), Preco(8, MaterialVenda.Metal) });
            Madeira = NewItem(5, "madeira", TipoItem.Uso, TipoItem.Uso, true, 10, new[] { Preco(3, MaterialVenda.Comum) });
            Espada = NewItem(6, "espada_ferro", TipoItem.Equip, TipoItem.Equip, false, 1, new[] { Preco(30, MaterialVenda.Comum), Preco(50, MaterialVenda.Metal) },
                Efeito(Parametros.PlusFor, 20), Efeito(Parametros.PlusDmg, 10));
            Espada.itemTag = SlotTag.Sword;
            Elmo = NewItem(7, "elmo_ferro", TipoItem.Equip, TipoItem.Equip, false, 1, new[] { Preco(25, MaterialVenda.Comum), Preco(40, MaterialVenda.Metal) },
                Efeito(Parametros.PlusDef, 15));
            Elmo.itemTag = SlotTag.Head;
            Itens = new[] { Pocao, Mana, Elixir, Minerio, Madeira, Espada, Elmo };

            Receitas = new[]
            {
                new Recipes { name = "receita_espada", Item01 = Ingrediente(Minerio, 2), Item02 = Ingrediente(Madeira, 1), prob = 75, ResultItem = Espada },
                new Recipes { name = "receita_elmo", Item01 = Ingrediente(Madeira, 1), Item02 = Ingrediente(Minerio, 1), prob = 50, ResultItem = Elmo },
            };

            Venda = new[]
            {
                new ItemComprar { Item = Pocao, PrecoCompra = 15 },
                new ItemComprar { Item = Mana, PrecoCompra = 20 },
                new ItemComprar { Item = Elixir, PrecoCompra = 40 },
                new ItemComprar { Item = Minerio, PrecoCompra = 10 },
                new ItemComprar { Item = Madeira, PrecoCompra = 5 },
            };

            Slime = new EntityStats { name = "slime", Name = "Slime", Sprite = Sprite("slime"), Nivel = 1, Hp = 30, Mp = 10, Str = 3, Dmg = 2, Def = 2, Vel = 3 };
            Lobo = new EntityStats { name = "lobo", Name = "Lobo", Sprite = Sprite("lobo"), Nivel = 5, Hp = 200, Mp = 20, Str = 15, Dmg = 10, Def = 8, Vel = 20 };
            HeroiBatalha = new EntityStats { name = "heroi_batalha", Enemie = false };

            var anciao = new Personagens { name = "anciao", Nome = "Ancião" };
            var heroi = new Personagens { name = "heroi", Nome = "???" };
            var ferreiro = new Personagens { name = "ferreiro", Nome = "Ferreiro" };
            var mercador = new Personagens { name = "mercador", Nome = "Mercador" };
            Abertura = new Conversa { name = "abertura", Falas = new[] { Fala(anciao, "Intro1", "Intro2"), Fala(heroi, "Intro3") } };
            Ferreiro = new Conversa { name = "ferreiro", Falas = new[] { Fala(ferreiro, "Ferreiro1", "Ferreiro2") }, OpcoesEspeciais = OpcoesEspeciais.Forja };
            var compra = new Conversa { name = "mercador_compra", Falas = new[] { Fala(mercador, "Mercador_Compra") }, OpcoesEspeciais = OpcoesEspeciais.LojaComprar };
            var venda = new Conversa { name = "mercador_venda", Falas = new[] { Fala(mercador, "Mercador_Venda") }, OpcoesEspeciais = OpcoesEspeciais.lojaVender };
            Mercador = new Conversa
            {
                name = "mercador",
                Falas = new[] { Fala(mercador, "Mercador1") },
                Pergunta = new Pergunta
                {
                    pergunta = "O que deseja?",
                    opcoes = new[] { new Opcoes { opcao = "Comprar", Conversa = compra }, new Opcoes { opcao = "Vender", Conversa = venda }, new Opcoes { opcao = "Nada" } }
                }
            };
        }
    }
}
