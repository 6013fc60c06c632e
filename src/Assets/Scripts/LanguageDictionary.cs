/*
 * Translates a fixed set of English lines into Spanish or Portuguese. SetLanguage stores the
 * language that each later GetTranslation call uses. Until it is called, English is used and every
 * text comes back as given. A text with no entry also comes back unchanged, and so does any text
 * when the language is neither of those two.
 */
using System.Collections.Generic;
using UnityEngine;

public static class LanguageDictionary {
    static SystemLanguage language = SystemLanguage.English;

    //English text: Spanish, Portuguese
    static Dictionary<string, string[]> translations = new Dictionary<string, string[]> {
        { "I have a secret, tap 5 stars!", new[] { "¡Tengo un secreto, toca 5 estrellas!", "Tenho um segredo, toque 5 estrelas!" } },
        { "What?", new[] { "¿Qué?", "O quê?" } },
        { "Ok, you're not!", new[] { "¡Vale, no lo eres!", "Ok, você não é!" } },
        { "Don't you like this awesome game?", new[] { "¿No te gusta este juego increíble?", "Você não gosta deste jogo incrível?" } },
        { "It's not fair!\n :(", new[] { "¡No es justo!\n :(", "Não é justo!\n :(" } },
        { "Ok, we got it!", new[] { "¡Vale, lo entendimos!", "Ok, entendemos!" } },
        { "We deserve better than that!\n:(", new[] { "¡Merecemos algo mejor!\n:(", "Merecemos mais do que isso!\n:(" } },
        { "Why?", new[] { "¿Por qué?", "Por quê?" } },
        { "It's so unfair!\n :(", new[] { "¡Es tan injusto!\n :(", "É tão injusto!\n :(" } },
        { "Oh, come on!", new[] { "¡Oh, vamos!", "Ah, qual é!" } },
        { "One more star, please!", new[] { "¡Una estrella más, por favor!", "Mais uma estrela, por favor!" } },
        { "Ohhh, we love you too!", new[] { "¡Ohhh, nosotros también te queremos!", "Ohhh, nós também te amamos!" } },
        { "You're the best player in the world!", new[] { "¡Eres el mejor jugador del mundo!", "Você é o melhor jogador do mundo!" } },
        { "Seriously, we love you!", new[] { "¡En serio, te queremos!", "Sério, nós te amamos!" } },
        { "You're awesome!", new[] { "¡Eres increíble!", "Você é incrível!" } },
        { "You have a good taste!", new[] { "¡Tienes buen gusto!", "Você tem bom gosto!" } },
        { "You're our hero! We'll never forget that!", new[] { "¡Eres nuestro héroe! ¡Nunca lo olvidaremos!", "Você é nosso herói! Nunca vamos esquecer isso!" } }
    };

    public static void SetLanguage(SystemLanguage systemLanguage) {
        language = systemLanguage;
    }

    public static string GetTranslation(string text) {
        // Keys must match character for character, line breaks and spaces included: "It's not
        // fair!\n :(" has a space before ":(" that "We deserve better than that!\n:(" lacks.
        if ((language != SystemLanguage.Spanish && language != SystemLanguage.Portuguese) || !translations.ContainsKey(text))
            return text;

        // Column 0 is for Spanish and 1 for Portuguese: "What?" gives "¿Qué?" in Spanish and "O
        // quê?" in Portuguese.
        return translations[text][language == SystemLanguage.Spanish ? 0 : 1];
    }
}
