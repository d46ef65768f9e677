/*
 * Builds every scene of the game in code. Registrar stores one builder per scene name with
 * Engine.RegisterScene, and Engine runs that builder each time the scene loads. Each builder first
 * calls Inicio for the camera and Jogador, then creates named objects, adds the game's scripts,
 * fills their public fields and wires buttons to script methods, either directly or by method name
 * through Ligar. Ajuda and the seven phases share CenaDeJogo, which receives the scene's index
 * into tutoriais and the scene's own script. Objects made with Prefab are taken out of the scene,
 * so their scripts run only in instantiated copies.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// As cenas do jogo, montadas como no editor: os objetos que os scripts procuram, os prefabs que
/// instanciam e os botoes ligados aos seus metodos publicos.
/// </summary>
public static class Cenas
{
    /// <summary>
    /// The same twelve names that Registrar passes to Engine.RegisterScene.
    /// </summary>
    public static readonly string[] nomes =
        { "Splash", "Novo Jogo", "Dificuldade", "Ajuda", "Fase 1", "Fase 2", "Fase 3", "Fase 4", "Fase 5", "Fase 6", "Fase 7", "Creditos" };

    // Telas de tutorial de cada cena de jogo: Ajuda e as fases 1 a 7
    private static readonly int[] tutoriais = { 9, 6, 0, 2, 4, 2, 1, 0 };

    /// <summary>
    /// Must run before the first SceneManager.LoadScene, because Engine only loads names it has
    /// registered; Engine matches those names without regard to case.
    /// </summary>
    public static void Registrar()
    {
        // Fixes the screen at 1920 by 1080. CenaDeJogo gives each of its two gameplay cameras a
        // 960-pixel-wide half of it.
        Screen.width = 1920;
        Screen.height = 1080;
        LayerMask.layers["Projecoes"] = 8;
        LayerMask.layers["Espacial"] = 9;
        // While a builder runs, Engine.building is set, so AddComponent defers Awake until the
        // whole scene exists. Scripts therefore already see the fields filled here when their
        // Awake runs.
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("Novo Jogo", NovoJogo);
        Engine.RegisterScene("Dificuldade", Dificuldade);
        Engine.RegisterScene("Creditos", Creditos);
        // The lambdas delay building until the scene loads. The first argument indexes tutoriais:
        // 0 for Ajuda, the phase number otherwise. The second is the scene's own script, which
        // CenaDeJogo wires to menus, planes and tutorials.
        Engine.RegisterScene("Ajuda", () => CenaDeJogo(0, Objeto("Ajuda").AddComponent<Ajuda>()));
        Engine.RegisterScene("Fase 1", () => CenaDeJogo(1, Objeto("Fase").AddComponent<Fase1>()));
        Engine.RegisterScene("Fase 2", () => CenaDeJogo(2, Objeto("Fase").AddComponent<Fase2>()));
        Engine.RegisterScene("Fase 3", () => CenaDeJogo(3, Objeto("Fase").AddComponent<Fase3>()));
        Engine.RegisterScene("Fase 4", () => CenaDeJogo(4, Objeto("Fase").AddComponent<Fase4>()));
        Engine.RegisterScene("Fase 5", () => CenaDeJogo(5, Objeto("Fase").AddComponent<Fase5>()));
        Engine.RegisterScene("Fase 6", () => CenaDeJogo(6, Objeto("Fase").AddComponent<Fase6>()));
        Engine.RegisterScene("Fase 7", () => CenaDeJogo(7, Objeto("Fase").AddComponent<Fase7>()));
    }

    /// <summary>
    /// Buttons built with scale 0 are ignored by Engine.Click, which needs a non-zero x or y scale.
    /// Novo Jogo, Ajuda and Continue therefore stay unclickable until something gives them a scale;
    /// the two sound buttons start at scale 1.
    /// </summary>
    private static void Splash()
    {
        Inicio();
        var splash = Objeto("Splash").AddComponent<Splash>();
        splash.gameObject.AddComponent<AudioSource>();
        splash.gameObject.AddComponent<PoliticaDePrivacidade>();
        Imagem("Logo");
        Botao("Btn Novo Jogo", splash.NovoJogo, 0);
        Botao("Btn Ajuda", splash.Ajuda, 0);
        Botao("Btn Continue", splash.ContinueJogo, 0);
        Botao("Btn Ligar Som", splash.LigarSom);
        Botao("Btn Desligar Som", splash.DesligarSom);
    }

    private static void NovoJogo()
    {
        Inicio();
        var novoJogo = Objeto("Novo Jogo").AddComponent<NovoJogo>();
        novoJogo.logo = Imagem("Logo");
        novoJogo.placa = Imagem("Placa Escolha o Seu");
        novoJogo.btnJogar = Botao("BtnJogar", null, 0);
        // A null action leaves the button without a listener. These five colour buttons are kept
        // in no field either, so only their names identify them.
        foreach (string cor in new[] { "Verde", "Rosa", "Azul", "Roxo", "Amarelo" }) Botao("BtnFrogo" + cor, null);
        (novoJogo.opcoes, novoJogo.confirmacaoInicio, novoJogo.confirmacaoSair, novoJogo.btnSom) = Menu(novoJogo, novoJogo, novoJogo);
        // Reads the Text that Menu adds to Btn Som, so it must follow the Menu call. Passing
        // novoJogo as alvo, som and menu routes every option button, the sound toggle and a
        // top-level Btn Menu to this one script.
        novoJogo.btnSomText = novoJogo.btnSom.GetComponent<Text>();
    }

    private static void Dificuldade()
    {
        Inicio();
        var dificuldade = Objeto("Dificuldade").AddComponent<Dificuldade>();
        dificuldade.placa = Imagem("Placa");
        dificuldade.logo = Imagem("Logo");
        dificuldade.sapos = Imagem("Sapos");
        dificuldade.btnFacil = Botao("Btn Facil", null, 0);
        dificuldade.btnMedio = Botao("Btn Medio", null, 0);
        dificuldade.btnDificil = Botao("Btn Dificil", null, 0);
        // Of the four buttons, only Btn Jogar gets a listener here. All four start at scale 0 and
        // ignore clicks until rescaled.
        dificuldade.btnJogar = Botao("Btn Jogar", dificuldade.Jogar, 0);
        (dificuldade.opcoes, dificuldade.confirmacaoInicio, dificuldade.confirmacaoSair, dificuldade.btnSom) = Menu(dificuldade, dificuldade, dificuldade);
        dificuldade.btnSomText = dificuldade.btnSom.GetComponent<Text>();
    }

    private static void Creditos()
    {
        Inicio();
        var creditos = Objeto("Creditos").AddComponent<Creditos>();
        creditos.gameObject.AddComponent<AudioSource>();
        creditos.logo = Imagem("Logo");
        creditos.btnLigarSom = Botao("Btn Ligar Som", creditos.LigarSom);
        creditos.btnDesligarSom = Botao("Btn Desligar Som", creditos.DesligarSom);
        creditos.tutorial = Tela("Canvas Tutorial");
        creditos.tutorial.gameObject.AddComponent<CanvasGroup>();
        // The lambda captures creditos, so closing the tutorial calls SetEstado(2) on this scene's
        // script. As a child of the tutorial canvas, the button is active only while that canvas's
        // object is active.
        creditos.btnFecharTutorial = Botao("Btn Fechar Tutorial", () => creditos.SetEstado(2), 0, creditos.tutorial.transform);
        creditos.creditos = Tela("Canvas Creditos");
        creditos.creditos.gameObject.AddComponent<CanvasGroup>();
        creditos.btnFecharCreditos = Botao("Btn Fechar Creditos", creditos.TelaInicial, 0, creditos.creditos.transform);
    }

    /// <summary>A cena de jogo comum a Ajuda e as fases: o jogador, o gerenciador e tudo que eles usam.</summary>
    private static void CenaDeJogo(int fase, MonoBehaviour scrFase)
    {
        // Gerenciador goes on the Jogador object because other scripts reach it through
        // GameObject.Find("Jogador"), InicioDeFase among them.
        var gerenciador = Inicio().gameObject.AddComponent<Gerenciador>();

        var config = Tela("Config");
        // In Ajuda, the Config canvas's menu button calls the Ajuda script's menu method; in the
        // phases it calls Gerenciador's. Ligar throws if the chosen script has no such method.
        Botao("Btn Menu", Ligar(scrFase is Ajuda ? scrFase : gerenciador, "menu"), 1, config.transform);
        var audios = Objeto("Audios").AddComponent<Audios>();
        for (int i = 0; i < 11; i++) audios.gameObject.AddComponent<AudioSource>();
        (_, _, _, audios.btnSom) = Menu(gerenciador, audios, null);
        // Menu was given a null menu target, so it builds no second Btn Menu. Its option and
        // confirmation buttons call Gerenciador, while Btn Som toggles through Audios, whose
        // btnSomText reads the Text that Menu put on that button.
        audios.btnSomText = audios.btnSom.GetComponent<Text>();
        gerenciador.audios = audios;

        // The two cameras split the 1920-pixel screen: Camera Superior covers x 0 to 960 and
        // Camera Frontal x 960 to 1920, both at full height.
        Objeto("Camera Superior").AddComponent<Camera>().pixelRect = new Rect(0, 0, 960, 1080);
        Objeto("Camera Frontal").AddComponent<Camera>().pixelRect = new Rect(960, 0, 960, 1080);
        var painel = Objeto("Camera Painel");
        painel.AddComponent<Camera>();
        // The bar is a child of the panel camera's object, so deactivating that object also
        // removes the bar from Find and ActiveObjects.
        painel.AddComponent<BarraDeTempo>().barra = Objeto("Barra", painel.transform);
        Objeto("Camera Final de Fase").AddComponent<Camera>();

        var frogo = Objeto("Frogo");
        frogo.AddComponent<Animation>();
        frogo.AddComponent<MudarFrogoMaterial>();
        Objeto("Cubo", frogo.transform).AddComponent<SkinnedMeshRenderer>();
        var lingua = Objeto("Lingua");
        lingua.AddComponent<LineRenderer>();
        lingua.AddComponent<Lingua>().inicio = Objeto("Inicio", lingua.transform).transform;

        var inicioDeFase = Objeto("Inicio de Fase");
        inicioDeFase.AddComponent<Animation>();
        gerenciador.scrInicioDeFase = inicioDeFase.AddComponent<InicioDeFase>();
        // The phase-number Text sits on the same object as InicioDeFase, which writes the number
        // into it in PlayInicioDeFase.
        gerenciador.scrInicioDeFase.numeroDaFase = inicioDeFase.AddComponent<Text>();
        var passouDeFase = Objeto("Passou de Fase");
        passouDeFase.AddComponent<Animation>();
        gerenciador.scrPassouDeFase = passouDeFase.AddComponent<PassouDeFase>();
        var tempoEsgotado = Objeto("Tempo Esgotado");
        tempoEsgotado.AddComponent<Animation>();
        gerenciador.scrTempoEsgotado = tempoEsgotado.AddComponent<TempoEsgotado>();
        // Only indexes above 2 (phases 3 to 7) get a Coordenadas Text. For Ajuda (0) and phases 1
        // and 2, gerenciador.coordenadas is left unset.
        if (fase > 2) gerenciador.coordenadas = Objeto("Coordenadas").AddComponent<Text>();

        var joias = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            // Each gem is marked as a prefab before its components are added, so Engine never
            // registers its Joia script. It gets no Awake, Start or Update until the gem is
            // instantiated.
            joias[i] = Prefab("Joia" + (i + 1));
            joias[i].AddComponent<Joia>();
            // Each gem gets its own Material named after its position: i = 0 gives Joia1 and i = 6
            // gives Joia7.
            joias[i].AddComponent<Renderer>().sharedMaterial = new Material { name = "Joia" + (i + 1) };
            joias[i].AddComponent<Rigidbody>();
        }
        // JoiasCanvas and every Mosca below share this one seven-element array, so index i refers
        // to the same prefab everywhere.
        gerenciador.scrJoiasCanvas = JoiasCanvas(joias);

        var projetante = Prefab("Projetante", "Projetante");
        projetante.AddComponent<Rigidbody>();
        // The fly, the golden fly and the fish all carry the Mosca script with the same gem array
        // and Projetante prefab. The golden fly has the same Mosca tag as the plain fly.
        gerenciador.obj_mosca = Mosca(Prefab("Mosca", "Mosca"), joias, projetante);
        gerenciador.obj_moscaDourada = Mosca(Prefab("Mosca Dourada", "Mosca"), joias, projetante);
        gerenciador.obj_peixe = Mosca(Prefab("Peixe", "Peixe"), joias, projetante);
        gerenciador.obj_peixe.AddComponent<Animation>();
        Objeto("Corpo", gerenciador.obj_peixe.transform).AddComponent<SkinnedMeshRenderer>();
        gerenciador.obj_rastro = Prefab("Rastro").AddComponent<ParticleSystem>();

        foreach (string nome in new[] { "PH", "PV", "LT", "LTFalsa" })
            scrFase.GetType().GetField(nome)?.SetValue(scrFase, Plano(nome));
        for (int k = 1; k <= tutoriais[fase]; k++)
        {
            // indice is declared inside the loop so each lambda keeps its own value; k is one
            // variable shared by every iteration and would read tutoriais[fase] + 1 in all of
            // them. For fase 4, tutoriais gives 4, so Tutorial1 to Tutorial4 each get a Btn Fechar
            // sending 0 to 3.
            int indice = k - 1;
            // SendMessage reaches every MonoBehaviour on the script's object that has a
            // one-argument FechaTutorial. All these buttons share the name Btn Fechar, which
            // Program's clicar tells apart by index.
            Botao("Btn Fechar", () => scrFase.SendMessage("FechaTutorial", indice), 1, Tela("Tutorial" + k).transform);
        }
    }

    private static JoiasCanvas JoiasCanvas(GameObject[] joias)
    {
        // JoiasCanvas must already hold contadores and fundos arrays of at least seven entries,
        // because this loop only fills them by index.
        var canvas = Tela("Joias");
        var joiasCanvas = canvas.gameObject.AddComponent<JoiasCanvas>();
        joiasCanvas.joiasCanvas = canvas;
        joiasCanvas.joiaTipo = joias;
        for (int i = 0; i < 7; i++)
        {
            joiasCanvas.contadores[i] = Objeto("Contador" + (i + 1), canvas.transform).AddComponent<Text>();
            joiasCanvas.contadores[i].text = "0";
            joiasCanvas.fundos[i] = Objeto("Fundo" + (i + 1), canvas.transform);
            // The background colours ramp from (0, 1, 0.5) at i = 0 to about (0.86, 0.14, 0.5) at
            // i = 6. Every background starts inactive.
            joiasCanvas.fundos[i].AddComponent<Image>().color = new Color(i / 7f, 1 - i / 7f, 0.5f, 1);
            joiasCanvas.fundos[i].SetActive(false);
        }
        joiasCanvas.barraDeProgresso = Objeto("Progresso", canvas.transform).AddComponent<Slider>();
        // The slider's fill image sits two levels down: Fill under Fill Area under Progresso.
        Objeto("Fill", Objeto("Fill Area", joiasCanvas.barraDeProgresso.transform).transform).AddComponent<Image>();
        joiasCanvas.particulas = Objeto("Particulas", canvas.transform).AddComponent<ParticleSystem>();
        joiasCanvas.particulas.gameObject.AddComponent<ParticleSystemRenderer>();
        return joiasCanvas;
    }

    /// <summary>
    /// Returns the prefab object rather than the script, so the Gerenciador fields receive
    /// GameObjects.
    /// </summary>
    private static GameObject Mosca(GameObject prefab, GameObject[] joias, GameObject projetante)
    {
        var mosca = prefab.AddComponent<Mosca>();
        mosca.joia_tipo = joias;
        mosca.projetante = projetante;
        return prefab;
    }

    /// <summary>Uma celula do grid: o Plano com seus seis sprites e o filho 0 que os mostra.</summary>
    private static GameObject Plano(string nome)
    {
        // LTFalsa is the only name whose tag differs ("LT Falsa"); the other three use the name
        // itself as the tag.
        var prefab = Prefab(nome, nome == "LTFalsa" ? "LT Falsa" : nome);
        var plano = prefab.AddComponent<Plano>();
        // Reflection fills every public Sprite field of Plano with a new Sprite named after the
        // field, so a Sprite field added to Plano is filled without changing this loop.
        foreach (var campo in typeof(Plano).GetFields().Where(f => f.FieldType == typeof(Sprite)))
            campo.SetValue(plano, new Sprite { name = campo.Name });
        // The child starts out showing PH_Normal, so Plano must declare a Sprite field of that
        // name for the loop above to fill.
        Objeto("Sprite", prefab.transform).AddComponent<SpriteRenderer>().sprite = plano.PH_Normal;
        return prefab;
    }

    /// <summary>O que toda cena tem: o Jogador e a camera principal.</summary>
    private static Jogador Inicio()
    {
        // Every builder calls this first. The returned Jogador lets CenaDeJogo put Gerenciador on
        // the same object.
        Objeto("Main Camera").AddComponent<Camera>();
        return Objeto("Jogador").AddComponent<Jogador>();
    }

    /// <summary>O botao de menu, o canvas Opcoes e as duas confirmacoes, ligados ao script da cena.</summary>
    private static (Canvas, Canvas, Canvas, Button) Menu(MonoBehaviour alvo, MonoBehaviour som, MonoBehaviour menu)
    {
        // Among the calls here, menu is null only from CenaDeJogo, which has already placed a Btn
        // Menu on its Config canvas.
        if (menu != null) Botao("Btn Menu", Ligar(menu, "menu"));
        var opcoes = Tela("Opcoes");
        // Every button here binds by method name on alvo except Btn Som, which binds on som. Each
        // confirmation canvas has its own Btn Efetivar and Btn Cancelar, so those names appear
        // twice in a scene.
        Botao("Btn Voltar", Ligar(alvo, "Voltar"), 1, opcoes.transform);
        Botao("Btn Inicio", Ligar(alvo, "ConfirmarInicio"), 1, opcoes.transform);
        Botao("Btn Sair", Ligar(alvo, "ConfirmarSair"), 1, opcoes.transform);
        var btnSom = Botao("Btn Som", Ligar(som, "AlternarSom"), 1, opcoes.transform);
        btnSom.gameObject.AddComponent<Text>();
        var confirmacaoInicio = Tela("Confirmacao Inicio");
        Botao("Btn Efetivar", Ligar(alvo, "ConfirmarInicioEfetivar"), 1, confirmacaoInicio.transform);
        Botao("Btn Cancelar", Ligar(alvo, "ConfirmarInicioCancelar"), 1, confirmacaoInicio.transform);
        var confirmacaoSair = Tela("Confirmacao Sair");
        Botao("Btn Efetivar", Ligar(alvo, "ConfirmarSairEfetivar"), 1, confirmacaoSair.transform);
        Botao("Btn Cancelar", Ligar(alvo, "ConfirmarSairCancelar"), 1, confirmacaoSair.transform);
        return (opcoes, confirmacaoInicio, confirmacaoSair, btnSom);
    }

    /// <summary>
    /// Binds the named instance method of alvo as a UnityAction. The name match is case-sensitive,
    /// and a missing method or one with the wrong signature throws ArgumentException while the
    /// scene is being built.
    /// </summary>
    private static UnityAction Ligar(MonoBehaviour alvo, string metodo) =>
        (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), alvo, metodo);

    private static GameObject Objeto(string nome, Transform pai = null)
    {
        var objeto = new GameObject(nome);
        // A null parent leaves the object at the root of the scene.
        objeto.transform.SetParent(pai);
        return objeto;
    }

    private static GameObject Prefab(string nome, string tag = "Untagged")
    {
        var prefab = new GameObject(nome) { tag = tag };
        // Takes the object and its current children out of Engine.objects and Engine.behaviours,
        // so GameObject.Find and ActiveObjects never return it, and Behaviours added afterwards
        // are never registered.
        Engine.MarkPrefab(prefab);
        return prefab;
    }

    private static Canvas Tela(string nome) => Objeto(nome).AddComponent<Canvas>();

    private static Image Imagem(string nome)
    {
        var imagem = Objeto(nome).AddComponent<Image>();
        // Starts at scale zero, so the image stays collapsed until a script sets a scale.
        imagem.transform.localScale = Vector3.zero;
        return imagem;
    }

    private static Button Botao(string nome, UnityAction acao, float escala = 1, Transform pai = null)
    {
        var objeto = Objeto(nome, pai);
        objeto.AddComponent<Image>();
        // With escala 0, Engine.Click ignores the button, since it requires a non-zero x or y
        // scale; the default of 1 makes the button clickable at once.
        objeto.transform.localScale = new Vector3(escala, escala, escala);
        var botao = objeto.AddComponent<Button>();
        // With a null acao no listener is added, so clicking the button invokes an empty onClick.
        if (acao != null) botao.onClick.AddListener(acao);
        return botao;
    }
}
