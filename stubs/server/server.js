// Stand-in for the game's servers: the LeaderBoard and Tournament connector.php scripts (form posts,
// plain-text replies: fields split by '*', records by ';') and the multiplayer socket.io server.
// State is kept in memory only; every answer is computed from what the players sent.
// Usage: node server.js <port> [--country PL] [--cheats id1,id2] [--tournament-seconds 600]
'use strict';
const http = require('http');
const { Server } = require('socket.io');

const argv = process.argv.slice(2);
function option(name, fallback) {
	const i = argv.indexOf(name);
	return i >= 0 && i + 1 < argv.length ? argv[i + 1] : fallback;
}
const port = parseInt(argv[0], 10);
if (isNaN(port)) {
	console.error('usage: node server.js <port> [--country PL] [--cheats id1,id2] [--tournament-seconds 600]');
	process.exit(2);
}
const country = option('--country', 'PL');
const cheats = option('--cheats', '').split(',').filter(s => s !== '');
const tournamentSeconds = parseInt(option('--tournament-seconds', '600'), 10);

// Fish ids MainGameScript.CheckSetGlobalFishRecord sends; a record's slot is its place here, from 1.
const recordFish = [0, 4, 5, 6, 7, 8, 9, 10, 11, 14, 15, 16, 19, 20, 21, 22, 23, 24];

const players = new Map();     // USER_ID (string) -> { id, name, country, score, cloud }
const fishRecords = new Map(); // fish id -> { userId, weight }
let nextUserId = 1;

function number(text) {
	const value = parseFloat(String(text || '').replace(',', '.'));
	return isNaN(value) ? 0 : value;
}
function cleanName(name) {
	return String(name || '').replace(/[*;]/g, ' ').trim();
}
function now() {
	return Math.floor(Date.now() / 1000);
}

// Players by score, best first (earlier registration first on equal scores).
function ranking() {
	return [...players.values()].sort((a, b) => b.score - a.score || a.id - b.id);
}

const leaderBoard = {
	REGISTER() {
		const player = { id: nextUserId++, name: '', country, score: 0, cloud: {} };
		player.name = 'Angler' + player.id;
		players.set(String(player.id), player);
		return player.id + '*' + player.name + '*' + player.country;
	},
	LOGIN(f) {
		const player = players.get(f.USER_ID);
		if (!player) return 'ERROR';
		player.score = parseInt(f.SCORES, 10) || 0;
		return String(ranking().indexOf(player) + 1);
	},
	SETUP_CLOUDE(f) {
		const player = players.get(f.USER_ID);
		if (!player) return 'ERROR';
		player.cloud = Object.assign({}, f);
		delete player.cloud.QUERY;
		return cheats.includes(f.USER_ID) ? 'tak' : 'nie';
	},
	CHANGE_NAME(f) {
		const player = players.get(f.USER_ID);
		const name = cleanName(f.NAME);
		if (!player || name === '') return 'ERROR';
		player.name = name;
		return player.name;
	},
	GET_LEADERBOARD(f) {
		const limit = parseInt(f.LIMIT, 10) || 0;
		const list = ranking();
		return (limit > 0 ? list.slice(0, limit) : list)
			.map(p => p.id + '*' + p.name + '*' + p.country + '*' + p.score).join(';');
	},
	SET_FISHRECORDS(f) {
		const fishId = parseInt(f.FISH_ID, 10);
		if (!players.has(f.USER_ID) || !recordFish.includes(fishId)) return 'ERROR';
		const weight = number(f.FISH_WEIGHT);
		const record = fishRecords.get(fishId);
		if (record && weight <= record.weight) return 'NOT_BEAT_RECORD';
		fishRecords.set(fishId, { userId: f.USER_ID, weight });
		return 'IS_BEAT_RECORD';
	},
	GET_FISHRECORDS() {
		const lines = [];
		recordFish.forEach((fishId, i) => {
			const record = fishRecords.get(fishId);
			if (!record) return;
			const player = players.get(record.userId);
			lines.push((i + 1) + '*' + player.country + '*' + player.name + '*' + record.weight);
		});
		return lines.join(';');
	}
};

// Tournaments: one runs at a time; when it ends the next begins, the task cycling 0 best fish,
// 1 most fish, 2 most weight.
const tournaments = new Map(); // id -> { id, task, end, silver, gold, entries: Map(USER_ID -> entry), collected: Set }
let current = null;
let stamp = 0;

function startTournament(start) {
	const id = current ? current.id + 1 : 1;
	const task = current ? (current.task + 1) % 3 : 0;
	current = { id, task, end: start + tournamentSeconds, silver: 0, gold: 0, entries: new Map(), collected: new Set() };
	tournaments.set(id, current);
}
function currentTournament() {
	while (now() >= current.end) startTournament(current.end);
	return current;
}
function ended(t) {
	return now() >= t.end;
}
// Entries with at least one fish, best value first (the one who reached it first wins a tie).
function standings(t) {
	return [...t.entries.values()].filter(e => e.fishCount > 0)
		.sort((a, b) => b.value - a.value || a.stamp - b.stamp);
}
function valueText(t, value) {
	return t.task === 1 ? String(value) : value.toFixed(2);
}
function placeOf(t, userId) {
	return standings(t).findIndex(e => e.userId === userId) + 1; // 0 = no place
}
function top3(t) {
	const sorted = standings(t);
	return [0, 1, 2].map(i => sorted[i] || null);
}
// The tournament a STATS or DONE query names, its top 3, the player's place and entry; null when unknown.
function standing(f) {
	currentTournament();
	const t = tournaments.get(parseInt(f.TOURNAMENT_ID, 10));
	if (!t) return null;
	return { t, top: top3(t), place: placeOf(t, f.USER_ID), own: t.entries.get(f.USER_ID) };
}

const tournament = {
	GET_CURRENT_TOURNAMENT_DATA(f) {
		const t = currentTournament();
		return [t.end, t.entries.size, t.silver, t.gold, t.task, t.entries.has(f.USER_ID) ? 1 : 0, now(), t.id].join('*');
	},
	JOIN_TOURNAMENT(f) {
		const t = currentTournament();
		if (!players.has(f.USER_ID)) return 'ERROR';
		if (t.entries.has(f.USER_ID)) return 'ENTER';
		const fee = parseInt(f.FEE_VALUE, 10) || 0;
		if (f.FEE_TYPE === 'SILVER') t.silver += fee;
		if (f.FEE_TYPE === 'GOLD') t.gold += fee;
		t.entries.set(f.USER_ID, { userId: f.USER_ID, value: 0, fish: 0, fishCount: 0, stamp: 0 });
		return 'JOINED';
	},
	SET_CURRENT_TOURNAMENT_FISH(f) {
		currentTournament();
		const t = tournaments.get(parseInt(f.TOURNAMENT_ID, 10));
		const entry = t && t.entries.get(f.USER_ID);
		if (!entry || ended(t)) return 'ERROR';
		const fishId = parseInt(f.FISH_ID, 10) || 0;
		const weight = number(f.FISH_WEIGHT);
		const before = entry.value;
		entry.fishCount++;
		if (t.task === 0) {
			if (entry.fishCount === 1 || weight > entry.value) {
				entry.value = weight;
				entry.fish = fishId;
			}
		} else {
			entry.value = t.task === 1 ? entry.fishCount : Math.round((entry.value + weight) * 100) / 100;
			entry.fish = fishId;
		}
		if (entry.fishCount === 1 || entry.value !== before) entry.stamp = ++stamp;
		return 'OK';
	},
	// participants*silver*gold*name1*value1*name2*value2*name3*value3*own place*own value*flag1*flag2*flag3*END*NOW
	GET_CURRENT_TOURNAMENT_STATS(f) {
		const s = standing(f);
		if (!s) return new Array(16).fill('').join('*');
		const { t, top, place, own } = s;
		const fields = [t.entries.size, t.silver, t.gold];
		top.forEach(e => fields.push(e ? players.get(e.userId).name : '', e ? valueText(t, e.value) : ''));
		fields.push(place || '', place ? valueText(t, own.value) : '');
		top.forEach(e => fields.push(e ? players.get(e.userId).country : ''));
		fields.push(t.end, now());
		return fields.join('*');
	},
	// silver*gold*name1*value1*fish1*name2*value2*fish2*name3*value3*fish3*own place*own value*own fish*flag1*flag2*flag3
	GET_CURRENT_TOURNAMENT_DONE(f) {
		const s = standing(f);
		if (!s) return new Array(17).fill('').join('*');
		const { t, top, place, own } = s;
		const fields = [t.silver, t.gold];
		top.forEach(e => fields.push(e ? players.get(e.userId).name : '', e ? valueText(t, e.value) : '', e ? e.fish : ''));
		fields.push(place || '', place ? valueText(t, own.value) : '0', place ? own.fish : 0);
		top.forEach(e => fields.push(e ? players.get(e.userId).country : ''));
		return fields.join('*');
	},
	// firsts*seconds*thirds*place*silver pool*gold pool*tournament id (place -1 when no prize waits)
	GET_PLAYER_TOURNAMENTS(f) {
		currentTournament();
		const places = [0, 0, 0];
		let prize = [-1, 0, 0, 0];
		for (const t of tournaments.values()) {
			if (!ended(t)) continue;
			const place = placeOf(t, f.USER_ID);
			if (place < 1 || place > 3) continue;
			places[place - 1]++;
			if (prize[0] === -1 && !t.collected.has(f.USER_ID)) prize = [place, t.silver, t.gold, t.id];
		}
		return places.concat(prize).join('*');
	},
	SET_CURRENT_TOURNAMENT_PRIZE_RECEIVED(f) {
		const t = tournaments.get(parseInt(f.TOURNAMENT_ID, 10));
		if (!t || !t.entries.has(f.USER_ID)) return 'ERROR';
		t.collected.add(f.USER_ID);
		return 'OK';
	}
};

// Form fields of a request: the query string plus a url-encoded or multipart body.
function formFields(req, body) {
	const fields = Object.fromEntries(new URL(req.url, 'http://127.0.0.1').searchParams);
	const type = req.headers['content-type'] || '';
	const boundary = /boundary="?([^";]+)"?/.exec(type);
	if (type.startsWith('multipart/form-data') && boundary) {
		for (const part of body.split('--' + boundary[1])) {
			const match = /name="([^"]*)"[^]*?\r\n\r\n([^]*)\r\n$/.exec(part);
			if (match) fields[match[1]] = match[2];
		}
	} else if (body !== '') {
		Object.assign(fields, Object.fromEntries(new URLSearchParams(body)));
	}
	return fields;
}

const server = http.createServer((req, res) => {
	const path = new URL(req.url, 'http://127.0.0.1').pathname;
	const actions = path.endsWith('LeaderBoard/connector.php') ? leaderBoard
		: path.endsWith('Tournament/connector.php') ? tournament : null;
	const chunks = [];
	req.on('data', chunk => chunks.push(chunk));
	req.on('end', () => {
		if (!actions) {
			res.writeHead(404, { 'Content-Type': 'text/plain' });
			res.end('not found');
			return;
		}
		const fields = formFields(req, Buffer.concat(chunks).toString('utf8'));
		const action = Object.prototype.hasOwnProperty.call(actions, fields.QUERY) ? actions[fields.QUERY] : null;
		const reply = action ? action(fields) : 'ERROR';
		res.writeHead(200, { 'Content-Type': 'text/plain; charset=utf-8' });
		res.end(reply);
	});
});

// Multiplayer: players meet in rooms; every value sent and passed on is a string.
const io = new Server(server);
let nextClientId = 1;

io.on('connection', socket => {
	let me = null; // { id, name, country, ..., room } after USER_CONNECT

	function data(args) {
		let value = args[0];
		if (typeof value === 'string') {
			try { value = JSON.parse(value); } catch (e) { value = {}; }
		}
		const result = {};
		if (value && typeof value === 'object') {
			for (const key of Object.keys(value)) result[key] = String(value[key]);
		}
		return result;
	}
	function leave() {
		if (!me) return;
		socket.to(me.room).emit('USER_DISCONNECTED', { id: me.id });
		socket.leave(me.room);
		me = socket.data.player = null;
	}

	socket.on('USER_CONNECT', (...args) => {
		leave();
		const fields = data(args);
		const player = {
			id: String(nextClientId++),
			name: fields.name || '',
			position: fields.position || '0,0,0',
			country: fields.country || country,
			humman_type: fields.humman_type || '0',
			cloth_id: fields.cloth_id || '0',
			room: fields.room || ''
		};
		for (const other of io.sockets.adapter.rooms.get(player.room) || []) {
			const someone = io.sockets.sockets.get(other).data.player;
			if (someone) socket.emit('USER_CONNECTED', Object.assign({}, someone));
		}
		me = player;
		socket.data.player = player;
		socket.join(player.room);
		socket.to(player.room).emit('USER_CONNECTED', Object.assign({}, player));
	});

	for (const event of ['MOVE', 'FISHING', 'BOAT', 'FISH_COUGHT', 'ROD_CHANGE', 'FISH_NOTIFY', 'CHAT']) {
		socket.on(event, (...args) => {
			if (!me) return;
			const message = Object.assign(data(args), { id: me.id, name: me.name, country: me.country });
			(event === 'CHAT' ? io.to(me.room) : socket.to(me.room)).emit(event, message);
		});
	}

	// Both the client's own "disconnect" event and a lost connection end up here.
	socket.on('disconnect', () => {
		leave();
		if (socket.connected) socket.disconnect(true);
	});
});

startTournament(now());
server.listen(port, '127.0.0.1', () => {
	console.log('listening ' + server.address().port);
});
