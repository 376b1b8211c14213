/*
 * A test screen for Elo ratings kept by GameSparks cloud events. Start signs in and then calls
 * UpdateElo, which requests each player's ratings with a GetRatings event. UpdateEloCallback shows
 * the rating for the selected match type and its change since the last shown value. PlayGame
 * splits players into two teams by their dropdowns and sends an UpdateRating event with the match
 * type and winner. On success, RefreshEloRatings reloads every rating.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

public class TestElo : MonoBehaviour {
    public List<GameObject> players;
    public Dropdown matchType;
    public Dropdown winner;
    /// <summary>
    /// One stored rating per player, matched by position in players; Start creates four slots set
    /// to 0.
    /// </summary>
    private List<float> playerRatings;

    private void Start() {
        playerRatings = new List<float>();
        for(int i = 0; i < 4; i++) {
            playerRatings.Add(0);
        }

        // authenticate
        new AuthenticationRequest()
                               .SetUserName("test.user")
                               .SetPassword("<PASSWORD>")
                               .Send(response => {
                                   if(!response.HasErrors) {
                                       UpdateElo();
                                   } else {
                                       Debug.LogError("Error authenticating: " + response.Errors);
                                   }
                               });
    }

    private void Update() {
    }

    public void UpdateElo() {
        foreach(var player in players) {
            InputField inputField = player.GetComponentInChildren<InputField>();
            string inputFieldText = inputField.text;

            // One request is sent per player, using the text in its input field as the player ID;
            // each response arrives separately and is handled by UpdateEloCallback.
            new LogEventRequest().SetEventKey("GetRatings")
                                 .SetEventAttribute("PlayerID", inputFieldText)
                                 .Send(UpdateEloCallback);
        }
    }

    void RefreshEloRatings(LogEventResponse obj) {
        if(obj.HasErrors) {
            Debug.LogError("Failed to update Elo rating: " + obj.Errors.GetString("error"));
        } else {
            UpdateElo();
        }
    }

    void UpdateEloCallback(LogEventResponse obj) {
        if(obj.HasErrors) {
            Debug.LogError("Failed to retrieve Elo rating: " + obj.Errors.GetString("error"));
        } else {
            // The ratings list is indexed by the match type dropdown value.
            List<float> ratings = obj.ScriptData.GetFloatList("Ratings");

            int index = 0;
            foreach(var player in players) {
                InputField inputField = player.GetComponentInChildren<InputField>();
                string inputFieldText = inputField.text;
                // Only the player whose input text matches the response's PlayerID is updated;
                // index still counts every player so it stays in step with playerRatings.
                if(inputFieldText == obj.ScriptData.GetString("PlayerID")) {
                    Text eloComponent = player.GetChildByName("Rating").GetComponent<Text>();

                    // The change is measured from the last shown value: starting at 0, a rating of
                    // 1200 shows as "Rating: 1200 (1200)", and an unchanged rating shows no
                    // bracket.
                    float ratingUpdate = ratings[matchType.value] - playerRatings[index];
                    if(ratingUpdate == 0) {
                        eloComponent.text = "Rating: " + ratings[matchType.value];
                    } else {
                        eloComponent.text = "Rating: " + ratings[matchType.value] + " (" + ratingUpdate + ")";
                    }

                    playerRatings[index] = ratings[matchType.value];
                }
                index++;
            }
        }
    }

    public void PlayGame() {
        List<GSRequestData> team1 = new List<GSRequestData>();
        List<GSRequestData> team2 = new List<GSRequestData>();

        int team1Members = 0;
        int team2Members = 0;

        foreach(var player in players) {
            InputField inputField = player.GetComponentInChildren<InputField>();
            string inputFieldText = inputField.text;

            GSRequestData playerData = new GSRequestData();
            playerData.AddString("playerID", inputFieldText);
            playerData.AddNumber("weight", 1);

            Dropdown dropdown = player.GetComponentInChildren<Dropdown>();
            // Dropdown value 0 puts the player in Team1 and 1 in Team2; any other value leaves the
            // player out.
            if(dropdown.value == 0) {
                team1.Add(playerData);
                team1Members++;
            } else if(dropdown.value == 1) {
                team2.Add(playerData);
                team2Members++;
            }
        }

        // Uneven teams send nothing.
        if(team1Members != team2Members) {
            return;
        }

        GSRequestData teams = new GSRequestData();
        teams.Add("Team1", team1);
        teams.Add("Team2", team2);

        LogEventRequest request = new LogEventRequest().SetEventKey("UpdateRating")
                             .SetEventAttribute("ModifierWinner", "" + 1)
                             .SetEventAttribute("ModifierLoser", "" + 1)
                             .SetEventAttribute("ModifierDraw", "" + 1)
                             .SetEventAttribute("MatchID", "Match1");

        // Match type dropdown values 0 to 3 map to the four match type names; any other value
        // sends no MatchType.
        if(matchType.value == 0) {
            request.SetEventAttribute("MatchType", "Unranked1vs1");
        } else if(matchType.value == 1) {
            request.SetEventAttribute("MatchType", "Unranked2vs2");
        } else if(matchType.value == 2) {
            request.SetEventAttribute("MatchType", "Ranked1vs1");
        } else if(matchType.value == 3) {
            request.SetEventAttribute("MatchType", "Ranked2vs2");
        }

        // Winner dropdown values 0 and 1 are sent as 0 and 1, and 2 is sent as -1; any other value
        // sends no Winner.
        if(winner.value == 0) {
            request.SetEventAttribute("Winner", 0);
        } else if(winner.value == 1) {
            request.SetEventAttribute("Winner", 1);
        } else if(winner.value == 2) {
            request.SetEventAttribute("Winner", -1);
        }

        request.SetEventAttribute("Teams", teams)
               .Send(RefreshEloRatings);
    }
}
